/*
 * Maps one rods record. It holds an account and code, submission, release and mortgage dates,
 * three locations, epeb_no and title_no with their hide columns, remarks, a status, and add and
 * update audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class ROD
    {
        public int id { get; set; }
        public string account { get; set; }
        public string generatedcode { get; set; }
        public DateTime? date_submitted { get; set; }
        public DateTime? date_released { get; set; }
        public DateTime? mortgage_sub { get; set; }
        public DateTime? mortgage_rel { get; set; }
        public string bir_location { get; set; }
        public string rod_location { get; set; }
        public string assessor_location { get; set; }
        /// <summary>
        /// epeb_no has a hide column and four numbered variants, spelled eped_no_hide, and title_no
        /// has the same set.
        /// </summary>
        public string epeb_no { get; set; }
        public string eped_no_hide { get; set; }
        public string eped_no_hide_one { get; set; }
        public string eped_no_hide_two { get; set; }
        public string eped_no_hide_tree { get; set; }
        public string eped_no_hide_four { get; set; }
        public string title_no { get; set; }
        public string title_no_hide { get; set; }
        public string title_no_hide_one { get; set; }
        public string title_no_hide_two { get; set; }
        public string title_no_hide_tree { get; set; }
        public string title_no_hide_four { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Master puts only rows with status 1 into ViewBag.rod.
        /// </summary>
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string addedby { get; set; }
        public DateTime? date_update { get; set; }
        public string updated_by { get; set; }
    }
}
