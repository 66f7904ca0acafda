/*
 * Maps one exportExcels row. It holds a customer's code, name, unit, project and financing, a
 * notice date, and a run of date and remark columns. Master reads only rows with status 1, as
 * ViewBag.exportprebir.
 */
using System;

namespace AlneRio.Models
{
    public class ExportExcel
    {
        public int id { get; set; }
        public string generatedcode { get; set; }
        public string customername { get; set; }
        public string unitno { get; set; }
        public string project { get; set; }
        public string financing { get; set; }
        public DateTime? notice_of_fullpayment_date { get; set; }
        public int status { get; set; }
        /// <summary>
        /// Unlike notice_of_fullpayment_date, the date-named columns from here on are strings, so
        /// the model doesn't check their values as dates.
        /// </summary>
        public string fullpamentdate { get; set; }
        public string tcp { get; set; }
        public string titleno { get; set; }
        public string taxdecno { get; set; }
        public string doasdate { get; set; }
        public string dstrequestdate { get; set; }
        public string notarizeddoasdate { get; set; }
        public string transfertaxrequdate { get; set; }
        public string ewtdate { get; set; }
        public string ctsdate { get; set; }
        public string datereceiptreceived { get; set; }
        public string remarks1 { get; set; }
        public string documentstatus { get; set; }
        public string titlerequestdate { get; set; }
        public string titleavailabilitydate { get; set; }
        public string datecompleted { get; set; }
        public string remarks2 { get; set; }
        public string datesubmitted { get; set; }
        public string remarks3 { get; set; }
    }
}
