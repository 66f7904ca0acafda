using System;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Web.Mvc;

namespace AlneRio
{
    /// <summary>
    /// Razor view lookup that ignores the casing of the URL's controller and action, as the
    /// Windows file system does: /Masters/Pullout and /Masters/PullOut find the same view.
    /// </summary>
    public class AnyCaseViewEngine : RazorViewEngine
    {
        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return RealPath(virtualPath) != null;
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return base.CreateView(controllerContext, RealPath(viewPath), RealPath(masterPath) ?? masterPath);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return base.CreatePartialView(controllerContext, RealPath(partialPath));
        }

        // The virtual path as the file is named on disk, or null where no file matches.
        private static string RealPath(string virtualPath)
        {
            string path = HostingEnvironment.MapPath("~/");
            string real = "~";
            foreach (string part in virtualPath.TrimStart('~', '/').Split('/'))
            {
                path = Directory.Exists(path) ? Directory.EnumerateFileSystemEntries(path).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) : null;
                if (path == null)
                {
                    return null;
                }
                real += "/" + Path.GetFileName(path);
            }
            return real;
        }
    }
}
