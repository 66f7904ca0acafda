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
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "alnerio-tests");

        public static MastersController Controller(string user = "tester")
        {
            var controller = new MastersController();
            controller.ControllerContext = new ControllerContext(new Context(user), new RouteData(), controller);
            return controller;
        }

        /// <summary>A value no earlier run has saved.</summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private class Context : HttpContextBase
        {
            private readonly IPrincipal user;

            public Context(string name)
            {
                user = new GenericPrincipal(new GenericIdentity(name), new string[0]);
            }

            public override IPrincipal User { get { return user; } set { } }
            public override HttpServerUtilityBase Server { get { return new ServerUtility(); } }
        }

        private class ServerUtility : HttpServerUtilityBase
        {
            public override string MapPath(string path)
            {
                string folder = Path.Combine(Folder, path.Trim('/', '~'));
                Directory.CreateDirectory(folder);
                return folder + "/";
            }
        }
    }
}
