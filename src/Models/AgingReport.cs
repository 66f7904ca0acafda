/*
 * Maps one tbl_Aging_Report row for Entity Framework, read through UsersContext.agingreports. Each
 * row holds an account and generated code, a set of nullable milestone dates, and a status that
 * Master filters to 1. Each date is followed by two text columns named for its month and year.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace AlneRio.Models
{
    /// <summary>
    /// The attribute sets the table name outright, in place of the one Entity Framework would
    /// derive from the class name.
    /// </summary>
    [Table("tbl_Aging_Report")]
    public class AgingReport
    {
        /// <summary>
        /// Entity Framework takes a property named id as the key by convention.
        /// </summary>
        public int id { get; set; }
        public string account { get; set; }
        public string generatedcode { get; set; }
        public string unitno { get; set; }
        public string financing { get; set; }
        /// <summary>
        /// Nullable, so a row can be saved without this date; a null date is stored as NULL.
        /// </summary>
        public DateTime? notice_of_fullpayment_date { get; set; }
        /// <summary>
        /// The month and year columns are plain strings with no link to the date in this class, so
        /// setting a date leaves them unchanged.
        /// </summary>
        public string month_notice_of_fullpayment_date { get; set; }
        public string year_notice_of_fullpayment_date { get; set; }
        public DateTime? fullpayment_date_prebir { get; set; }
        public string monthsubpro { get; set; }
        public string yearsubpro { get; set; }
        public DateTime? submissiondateprojected30 { get; set; }
        public string monthsubmissiondateprojected30 { get; set; }
        public string yearsubmissiondateprojected30 { get; set; }
        public DateTime? birrealeasedprojected90 { get; set; }
        public string monthbirreaprojected90 { get; set; }
        public string yearbirbirreaprojected90 { get; set; }
        public DateTime? prerodsubprojected45 { get; set; }
        public string mo_prerodsubprojected45 { get; set; }
        public string yr_prerodsubprojected45 { get; set; }
        public DateTime? rodsubprojected60 { get; set; }
        public string mo_rodsubprojected60 { get; set; }
        public string yr_rodsubprojected60 { get; set; }
        public DateTime? preasssubprojected15 { get; set; }
        public string mo_preasssubprojected15 { get; set; }
        public string yr_preasssubprojected15 { get; set; }
        public DateTime? assrelprojected60 { get; set; }
        public string mo_assrelprojected60 { get; set; }
        public string yr_assrelprojected60 { get; set; }
        public DateTime? submission_date_bir { get; set; }
        public string monthsubactbir { get; set; }
        public string yearsubactbir { get; set; }
        public DateTime? released_date_bir { get; set; }
        public string monthreabir { get; set; }
        public string yearreabir { get; set; }
        public DateTime? date_submitted_rod { get; set; }
        public string monthsubrod { get; set; }
        public string yearsubrod { get; set; }
        public DateTime? date_released_rod { get; set; }
        public string monthrearod { get; set; }
        public string yearrearod { get; set; }
        public DateTime? date_submitted_preassessors { get; set; }
        public string monthsubpreass { get; set; }
        public string yearsubprea { get; set; }
        public DateTime? date_released_assessors { get; set; }
        public string monthreaass { get; set; }
        public string yearreaass { get; set; }
        /// <summary>
        /// Only rows with status 1 reach the Master view, as ViewBag.AgingReport.
        /// </summary>
        public int status { get; set; }
    }
}
