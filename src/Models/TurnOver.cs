/*
 * Maps one turnovers record. It holds an account, code, unit and project, a document name and
 * path, title and tax declaration numbers, a forwarding date, who received it and who turned it
 * over, remarks, a status, and add audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class TurnOver
    {
        public int id { get; set; }
        public string account { get; set; }
        public string generatedcode { get; set; }
        public string unit_no { get; set; }
        public string project { get; set; }
        public string document_name { get; set; }
        public string doc_path { get; set; }
        public string title_no { get; set; }
        public string tax_dec_no { get; set; }
        public DateTime? date_forwarded { get; set; }
        public string received_by { get; set; }
        public string turn_over_by { get; set; }
        public string remarks { get; set; }
        public int status { get; set; }
        public DateTime? date_added { get; set; }
        public string added_by { get; set; }
    }
}
