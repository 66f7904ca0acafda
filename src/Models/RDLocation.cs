/*
 * Maps one RD location lookup row, exposed as rdlocation, with a status and columns recording who
 * added, updated and deleted it, and when.
 */
using System;

namespace AlneRio.Models
{
    public class RDLocation
    {
        public int id { get; set; }
        public string rd_location { get; set; }
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
        public DateTime? date_updated { get; set; }
        public string updated_by { get; set; }
        public DateTime? deletedate { get; set; }
        public string deletedby { get; set; }
    }
}
