/*
 * Maps one stored document record, exposed as documents. It holds an account, code, project and
 * unit, a document name, file name, path and extension, remarks, filestatus and status, and who
 * added it.
 */
using System;

namespace AlneRio.Models
{
    public class Document
    {
        public int id { get; set; }
        public string accountname { get; set; }
        public string generatedcode { get; set; }
        public string project { get; set; }
        public string unitno { get; set; }
        public string documentname { get; set; }
        public string document_file_name { get; set; }
        public string doc_path { get; set; }
        public string file_extension { get; set; }
        public string remarks { get; set; }
        public int filestatus { get; set; }
        /// <summary>
        /// Master and UploadFile both put every row of this set into ViewBag.docs, with no status
        /// filter.
        /// </summary>
        public int status { get; set; }
        public DateTime? dateadded { get; set; }
        public string addedby { get; set; }
    }
}
