/*
 * Runs once when the application starts. It routes /controller/action/id with
 * Masters/DocumentStatus as the default page, makes AnyCaseViewEngine the view engine, and creates
 * the upload folders before any request arrives.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace AlneRio
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Masters", action = "DocumentStatus", id = UrlParameter.Optional });

            // Clearing the engines first leaves AnyCaseViewEngine as the only engine that views
            // are looked up through.
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new AnyCaseViewEngine());

            // The controllers save uploads into these folders.
            Directory.CreateDirectory(Server.MapPath("~/Documents"));
            Directory.CreateDirectory(Server.MapPath("~/CancelledFile"));
        }
    }
}
