/*
 * Maps one row read through UsersContext.developers, despite the class name. Each row holds a
 * developer name, a status, and create, update and delete audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class Docs
    {
        public int id { get; set; }
        public string developer { get; set; }
        public int status { get; set; }
        public DateTime? date_created { get; set; }
        public string create_by { get; set; }
        public DateTime? date_updated { get; set; }
        public string updated_by { get; set; }
        public DateTime? deletedate { get; set; }
        public string deletedby { get; set; }
    }
}
