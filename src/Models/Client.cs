/*
 * Maps one client row, exposed as client. It holds first, middle and last names, a unit number, a
 * status, and add, update and delete audit columns, each recording a date and a user.
 */
using System;

namespace AlneRio.Models
{
    public class Client
    {
        public int id { get; set; }
        public string firstname { get; set; }
        public string middlename { get; set; }
        public string lastname { get; set; }
        public string unit_no { get; set; }
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
        public DateTime? dateupdate { get; set; }
        public string updated_by { get; set; }
        public DateTime? deletedate { get; set; }
        public string deletedby { get; set; }
    }
}
