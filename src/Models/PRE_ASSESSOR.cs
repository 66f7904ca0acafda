/*
 * Maps one preassessors record. It holds an account and generated code, a completion date, one int
 * column per named document from ecar to others, remarks, a status, and add audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class PRE_ASSESSOR
    {
        public int id { get; set; }
        public string account { get; set; }
        public string generatedcode { get; set; }
        public DateTime? date_completed { get; set; }
        public int ecar { get; set; }
        public int tax_dec { get; set; }
        public int tax_clearance { get; set; }
        public int doas { get; set; }
        public int title { get; set; }
        public int transfer_tax { get; set; }
        public int sworn_statement { get; set; }
        public int sec_cert { get; set; }
        public int picture { get; set; }
        public int management_cer { get; set; }
        public int cover_page { get; set; }
        public int others { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Master puts only rows with status 1 into ViewBag.preass.
        /// </summary>
        public int status { get; set; }
        public DateTime? date_added { get; set; }
        public string added_by { get; set; }
    }
}
