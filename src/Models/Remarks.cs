/*
 * Maps one remarks row. It holds the remark text, a block_prebir, a generated code, several
 * stage-named text columns, a status, and add audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class Remarks
    {
        public int id { get; set; }
        public string remarks { get; set; }
        public string block_prebir { get; set; }
        public string generatedcode { get; set; }
        public string datesub_bir { get; set; }
        public string titlerequestdate_prerod { get; set; }
        public string epedno_rod { get; set; }
        public string datesub_preasses { get; set; }
        public string converttaxdec_ass { get; set; }
        /// <summary>
        /// GetRemark and Master read only rows with status 1; GetRemark also matches block_prebir
        /// and keeps one row per text.
        /// </summary>
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
    }
}
