using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using AlneRio.Controllers;
using AlneRio.Models;

namespace AlneRio.Tests
{
    /// <summary>
    /// The controller as the site joins it: a signed-in user, the site folder under a temp path,
    /// and UsersContext on the test database.
    /// </summary>
    public static class Site
    {
        /// <summary>
        /// Shared root for every folder MapPath hands out, so files the controller saves during
        /// tests land under the temp directory.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "alnerio-tests");

        public static MastersController Controller(string user = "tester")
        {
            var controller = new MastersController();
            // Without a ControllerContext the controller has no User or Server; the default name
            // "tester" is what the tests later expect in updated_by columns.
            controller.ControllerContext = new ControllerContext(new Context(user), new RouteData(), controller);
            return controller;
        }

        /// <summary>A value no earlier run has saved.</summary>
        public static string Unique(string prefix)
        {
            // Format "N" is 32 hex digits with no hyphens, and only the first 8 are kept, so
            // Unique("G") gives "G" followed by eight hex characters.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>An account saved with the given status, under a code of its own.</summary>
        public static ClientInfoStatus Account(int status = 1)
        {
            var db = new UsersContext();
            var account = new ClientInfoStatus { account = Unique("A"), generatedcode = Unique("G"), unit_no = "U1", status = status };
            db.Account.Add(account);
            // After SaveChanges, Entity Framework fills in the key, and callers pass account.id on
            // to the status actions.
            db.SaveChanges();
            return account;
        }

        /// <summary>
        /// Saves a PreBIR with only its code and status set; block and all dates stay at their
        /// defaults.
        /// </summary>
        public static PreBIR PreBir(string code, int status = 1)
        {
            var db = new UsersContext();
            var prebir = new PreBIR { generatedcode = code, status = status };
            db.Prebir.Add(prebir);
            db.SaveChanges();
            return prebir;
        }

        /// <summary>A posted file of the given content type; SaveAs writes it.</summary>
        public class Upload : HttpPostedFileBase
        {
            private readonly string type;

            public Upload(string type)
            {
                this.type = type;
            }

            public override string ContentType { get { return type; } }
            public override string FileName { get { return "scan.pdf"; } }
            /// <summary>
            /// Matches the four zero bytes InputStream returns; each read of InputStream gives a
            /// fresh stream at position zero.
            /// </summary>
            public override int ContentLength { get { return 4; } }
            public override Stream InputStream { get { return new MemoryStream(new byte[4]); } }

            public override void SaveAs(string filename)
            {
                // Writes the same four characters whatever path is given, overwriting any earlier
                // file there.
                File.WriteAllText(filename, "%PDF");
            }
        }

        private class Context : HttpContextBase
        {
            private readonly IPrincipal user;

            public Context(string name)
            {
                user = new GenericPrincipal(new GenericIdentity(name), new string[0]);
            }

            /// <summary>
            /// The setter discards assignments, so User stays the principal built in the
            /// constructor.
            /// </summary>
            public override IPrincipal User { get { return user; } set { } }
            public override HttpServerUtilityBase Server { get { return new ServerUtility(); } }
        }

        private class ServerUtility : HttpServerUtilityBase
        {
            public override string MapPath(string path)
            {
                // Trim strips any '/' and '~' characters from both ends, so "~/Uploads/" becomes
                // "Uploads" and maps to Folder\Uploads.
                string folder = Path.Combine(Folder, path.Trim('/', '~'));
                Directory.CreateDirectory(folder);
                // The trailing slash lets callers append a file name directly to the result.
                return folder + "/";
            }
        }
    }
}
