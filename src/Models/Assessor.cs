/*
 * Maps one assessor record, read through UsersContext.assessors. It holds an account and generated
 * code, BIR, ROD and assessor locations, tax_dec_no with numbered tax_dex_no_land and
 * tax_dex_no_building variants, a release date, remarks and a status.
 */
using System;

namespace AlneRio.Models
{
    public class Assessor
    {
        public int id { get; set; }
        public string account { get; set; }
        public string generatedcode { get; set; }
        public string bir_location { get; set; }
        public string rod_location { get; set; }
        public string assessor_location { get; set; }
        public string tax_dec_no { get; set; }
        public string tax_dex_no_land { get; set; }
        public string tax_dex_no_land_two { get; set; }
        public string tax_dex_no_land_tree { get; set; }
        public string tax_dex_no_land_four { get; set; }
        public string land_unit_no { get; set; }
        public string tax_dex_no_building { get; set; }
        public string tax_dex_no_building_two { get; set; }
        public string tax_dex_no_building_tree { get; set; }
        public string tax_dex_no_building_four { get; set; }
        public DateTime? date_released { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Master puts only rows with status 1 into ViewBag.ass.
        /// </summary>
        public int status { get; set; }
        public DateTime? datea_dded { get; set; }
        public string added_by { get; set; }
    }
}
