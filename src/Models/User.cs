/*
 * Maps a user row that the MastersController helpers search by username to read fname or
 * accesstype.
 */
namespace AlneRio.Models
{
    public class User
    {
        public int id { get; set; }
        public string username { get; set; }
        public string fname { get; set; }
        public string accesstype { get; set; }
    }
}
