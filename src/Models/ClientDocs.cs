/*
 * Maps one clientdocs row. It pairs the integers customer_id and idpre_bir with a status and add
 * audit columns.
 */
using System;

namespace AlneRio.Models
{
    public class ClientDocs
    {
        public int id { get; set; }
        public int customer_id { get; set; }
        public int idpre_bir { get; set; }
        public int status { get; set; }
        public DateTime? date_added { get; set; }
        public string added_by { get; set; }
    }
}
