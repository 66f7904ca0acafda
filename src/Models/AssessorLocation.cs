using System;

namespace AlneRio.Models
{
    /// <summary>
    /// Maps one assessor location lookup row, exposed as asseslocation, with a status and columns
    /// recording who added, updated and deleted it, and when.
    /// </summary>
    public class AssessorLocation
    {
        public int id { get; set; }
        public string assessor_location { get; set; }
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
        public DateTime? date_updated { get; set; }
        public string updated_by { get; set; }
        public DateTime? deletedate { get; set; }
        public string deletedby { get; set; }
    }
}
