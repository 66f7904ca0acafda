/*
 * Maps one cancellation record, exposed as cancels. It holds an account name, a generated code, a
 * document_attach string, remarks, a status, and who added it and when.
 */
using System;

namespace AlneRio.Models
{
    public class Cancel
    {
        public int id { get; set; }
        public string accountname { get; set; }
        public string generatedcode { get; set; }
        public string document_attach { get; set; }
        public string remarks { get; set; }
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string added_by { get; set; }
    }
}
