/*
 * Maps one tbl_PRE_BIR row, read through UsersContext.Prebir. It holds a name, code and block,
 * tcp, title and tax declaration numbers, a set of nullable dates from doas to receipts, remarks,
 * a status, and add, update and approval audit columns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace AlneRio.Models
{
    /// <summary>
    /// The attribute sets the table name, so the Prebir set reads tbl_PRE_BIR.
    /// </summary>
    [Table("tbl_PRE_BIR")]
    public class PreBIR
    {
        public int id { get; set; }
        public string name { get; set; }
        public string generatedcode { get; set; }
        public string block { get; set; }
        public DateTime? unit_no { get; set; }
        public string tcp { get; set; }
        public string title_no { get; set; }
        /// <summary>
        /// title_no and tax_dec_no each have a hide column and four numbered hide variants, all
        /// stored as separate strings.
        /// </summary>
        public string title_no_hide { get; set; }
        public string title_no_hide_one { get; set; }
        public string title_no_hide_two { get; set; }
        public string title_no_hide_tree { get; set; }
        public string title_no_hide_four { get; set; }
        public string tax_dec_no { get; set; }
        public string tax_dec_no_hide { get; set; }
        public string tax_dec_no_hide_one { get; set; }
        public string tax_dec_no_hide_two { get; set; }
        public string tax_dec_no_hide_tree { get; set; }
        public string tax_dec_no_hide_four { get; set; }
        public DateTime? doas { get; set; }
        public DateTime? dst { get; set; }
        public DateTime? notarized_doas { get; set; }
        public DateTime? transfer_tax { get; set; }
        public DateTime? ewt { get; set; }
        public DateTime? cts { get; set; }
        public DateTime? receipts { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Master shows every row except those with status 3.
        /// </summary>
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
        public DateTime? date_updated { get; set; }
        public string updated_by { get; set; }
        /// <summary>
        /// The approval pair is separate from the update pair, so approving a row doesn't change
        /// date_updated or updated_by.
        /// </summary>
        public string approve_by { get; set; }
        public DateTime? date_approve { get; set; }
    }
}
