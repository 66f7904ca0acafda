/*
 * Maps one prerod record. It holds an account name and code, title request, availability and
 * completion dates, one int column per named document from ecar to sec_cert_bylaws_sec_reg,
 * remarks, a status, and add and update audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class Pre_ROD
    {
        public int id { get; set; }
        public string accountname { get; set; }
        public string generatedcode { get; set; }
        public DateTime? title_request_ate { get; set; }
        public DateTime? title_availability_date { get; set; }
        public DateTime? date_completed { get; set; }
        public int ecar { get; set; }
        public int doas { get; set; }
        public int dor { get; set; }
        public int sec_cert { get; set; }
        public int td_ctc { get; set; }
        public int spa { get; set; }
        public int t_tax { get; set; }
        public int lma { get; set; }
        public int title { get; set; }
        public int tc { get; set; }
        public int bir { get; set; }
        public int sec_cert_bylaws_sec_reg { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Master puts only rows with status 1 into ViewBag.prerod.
        /// </summary>
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string addedby { get; set; }
        public DateTime? date_updated { get; set; }
        public string updated_by { get; set; }
    }
}
