/*
 * Maps one Client_Status row, read through UsersContext.Account. Each row is an account with its
 * generated code, project, company, locations, financing, notice date and unit, plus a status. It
 * also carries a separate update date and user pair for each stage.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace AlneRio.Models
{
    /// <summary>
    /// The attribute sets the table name, so the Account set reads Client_Status.
    /// </summary>
    [Table("Client_Status")]
    public class ClientInfoStatus
    {
        /// <summary>
        /// Master and UploadFile select the account whose id equals the route id.
        /// </summary>
        public int id { get; set; }
        public string account { get; set; }
        public string generatedcode { get; set; }
        public string project { get; set; }
        public string company_name { get; set; }
        public string location { get; set; }
        public string rd_location { get; set; }
        public string ass_location { get; set; }
        public string financing { get; set; }
        public DateTime? notice_of_fullpayment_date { get; set; }
        public string unit_no { get; set; }
        public int status { get; set; }
        public string added_by { get; set; }
        public DateTime? dateadded { get; set; }
        /// <summary>
        /// Each stage has its own date and user pair, so recording one stage leaves the other
        /// stages' audit values untouched.
        /// </summary>
        public DateTime? dateupdate_prebir { get; set; }
        public string updated_by_prebir { get; set; }
        public DateTime? dateupdate_bir { get; set; }
        public string updated_by_bir { get; set; }
        public DateTime? dateupdate_rod { get; set; }
        public string updated_by_rod { get; set; }
        public DateTime? dateupdate_preassessor { get; set; }
        public string updated_by_preassessor { get; set; }
        public DateTime? dateupdate_assessor { get; set; }
        public string updated_by_assessor { get; set; }
        public DateTime? dateupdate_prerod { get; set; }
        public string updated_by_prerod { get; set; }
        public DateTime? dateupdate_TurnOver { get; set; }
        public string updated_by_TurnOver { get; set; }
        public DateTime? date_Turn_over_Done { get; set; }
        public string date_Turn_over_by_Done { get; set; }
    }
}
