// Stand-in for the sign-in service: forms authentication signs in any username that the Users
// table holds, with no password. It lets [Authorize] and the added_by columns work.
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using AlneRio.Models;

namespace AlneRio.Controllers
{
    public class AccountController : Controller
    {
        public ActionResult Login(string returnUrl)
        {
            return Form(returnUrl, "");
        }

        [HttpPost]
        public ActionResult Login(string username, string returnUrl)
        {
            if (!string.IsNullOrEmpty(username) && new UsersContext().Users.Any(u => u.username == username))
            {
                FormsAuthentication.SetAuthCookie(username, false);
                return Redirect(Url.IsLocalUrl(returnUrl) ? returnUrl : "~/Masters/DocumentStatus");
            }
            return Form(returnUrl, "Unknown user.");
        }

        private ActionResult Form(string returnUrl, string message)
        {
            return Content("<html><body><h2>Sign in</h2><p>" + message + "</p><form method=\"post\">"
                + "<input type=\"hidden\" name=\"returnUrl\" value=\"" + HttpUtility.HtmlAttributeEncode(returnUrl) + "\" />"
                + "Username <input name=\"username\" /> <input type=\"submit\" value=\"Sign in\" /></form></body></html>", "text/html");
        }
    }
}
