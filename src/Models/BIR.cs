/*
 * Maps one BIR record, read through UsersContext.bir. It holds an account and generated code,
 * submission and release dates, three locations, ecar_no with a hide column and four numbered hide
 * variants, an expiry date, remarks, a status, and add and update audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class BIR
    {
        public int id { get; set; }
        public string account { get; set; }
        public string generatedcode { get; set; }
        public DateTime? submission { get; set; }
        public DateTime? released { get; set; }
        public string bir_location { get; set; }
        public string rod_location { get; set; }
        public string assessor_location { get; set; }
        public string ecar_no { get; set; }
        public string ecar_no_hide { get; set; }
        public string ecar_no_hide_one { get; set; }
        public string ecar_no_hide_two { get; set; }
        public string ecar_no_hide_tree { get; set; }
        public string ecar_no_hide_four { get; set; }
        public DateTime? ecar_expirry_date { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Master lists only rows with status 1, as ViewBag.bir.
        /// </summary>
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
        public DateTime? date_updated { get; set; }
        public string updated_by { get; set; }
    }
}
