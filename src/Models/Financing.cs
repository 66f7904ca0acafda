/*
 * Maps one financing lookup row, exposed as financings, with a status and columns recording who
 * added, updated and deleted it, and when.
 */
using System;

namespace AlneRio.Models
{
    public class Financing
    {
        public int id { get; set; }
        public string financing { get; set; }
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
        public DateTime? date_updated { get; set; }
        public string updated_by { get; set; }
        public DateTime? deletedate { get; set; }
        public string deletedby { get; set; }
    }
}
