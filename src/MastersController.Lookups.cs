/*
 * Static helpers look up a user's fields by username, each with its own short-lived UsersContext,
 * and give an empty string when nobody matches. Master and UploadFile load record sets from the
 * controller's db context into ViewBag for their views. Docs returns a project's document names as
 * JSON to signed-in users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AlneRio.Models;
using System.Data.Entity;
using System.Transactions;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Data;
namespace AlneRio.Controllers
{
    public partial class MastersController : Controller
    {
        public static string GetAccessType_usingUsername(string idno)
        {

            string error = "";
            // The using covers the whole try/catch, so the context is disposed on both the return
            // path and the catch path.
            using (UsersContext db = new UsersContext())
            try
            {
                // FirstOrDefault gives null when no user has that username, and ?? turns that null
                // into an empty string.
                var result = db.Users.Where(emp => emp.username == idno).Select(emp => emp.accesstype).FirstOrDefault() ?? "";
                return result;
            }
            catch (Exception e)
            {
                // On a query failure, the exception message is returned in place of the access
                // type.
                error = e.Message;

            }
            return error;

        }

        public static List<Remarks> GetRemark(string block)
        {
            using (UsersContext context = new UsersContext())
            {
                var q = context.remarks.Where(ss => ( ss.status == 1 && ss.block_prebir == block));
                // Keeps one row per distinct remarks text: three active rows reading A and one
                // reading B give two rows. ToList runs the query before the context is disposed.
                var fq = (from p in q group p by p.remarks into g select g.FirstOrDefault()).ToList();
                return fq;
            }
        }
        public static string GetFname(string idno)
        {
            string error = "";
            using (UsersContext db = new UsersContext())
            try
            {
                var result = db.Users.Where(emp => emp.username == idno).Select(emp => emp.fname).FirstOrDefault() ?? "";
                return result;
            }
            catch (Exception e)
            {
                error = e.Message;

            }
            return error;

        }

        public static string GetUsernameUsingIDNO(string idno)
        {
            UsersContext db = new UsersContext();
            // The same column is matched and selected, so this returns the stored username when
            // such a user exists and an empty string otherwise.
            var username = db.Users.Where(emp => emp.username == idno).Select(emp => emp.username).FirstOrDefault();
            db.Dispose();
            if (username != null)
            {
                return username;
            }
            else
            {
                return "";
            }
        }

        public static string Accesstype(string idno)
        {
            // Same lookup as GetAccessType_usingUsername, but a query failure propagates to the
            // caller.
            using (UsersContext db = new UsersContext())
            return db.Users.Where(emp => emp.username == idno).Select(emp => emp.accesstype).FirstOrDefault() ?? "";
        }


        public ActionResult Master(int id)
        {


            // These queries stay deferred, and each one runs when the view enumerates its ViewBag
            // entry. An unknown id simply gives an empty client set.
            var client = db.Account.Where(ab => ab.id == id);
            ViewBag.client = client;

            // Prebir rows with status 3 are left out. The other filtered sets below keep only
            // status 1, and docs takes every document.
            var prebir = db.Prebir.Where(pb => pb.status != 3);
            ViewBag.prebir = prebir;

            var exportprebir = db.exportExcels.Where(pb => pb.status == 1);
            ViewBag.exportprebir = exportprebir;


            var prebirremarks = db.remarks.Where(tt => tt.status == 1);
            ViewBag.prebirremarks = prebirremarks;

            var bir = db.bir.Where(br => br.status == 1);
            ViewBag.bir = bir;

            var prerod = db.prerod.Where(prod => prod.status == 1);
            ViewBag.prerod = prerod;

            var rod = db.rods.Where(prod => prod.status == 1);
            ViewBag.rod = rod;

            var preass = db.preassessors.Where(prod => prod.status == 1);
            ViewBag.preass = preass;

            var ass = db.assessors.Where(prod => prod.status == 1);
            ViewBag.ass = ass;

            var AgingReport = db.agingreports.Where(ag => ag.status == 1);
            ViewBag.AgingReport = AgingReport;

            var docs = db.documents.Select(ab => ab);
            ViewBag.docs = docs;

            Account_list();
            Project_list();
            Development_list();
            Location_list();
            RDLocation_list();
            AssessorLocation_list();
            Financing_list();
            
            return View();

        }
        public ActionResult UploadFile(int id)
        {
            var clients = db.Account.Where(ab => ab.id == id);
            ViewBag.clients = clients;

            var docs = db.documents.Select(ab => ab);
            ViewBag.docs = docs;
            UploadFile_list();
            return View();
        }

       [Authorize]
        public ActionResult Docs(string project)
        {
            // Each match becomes an object with one documents property, so the JSON looks like
            // [{"documents":"..."}]. An unknown project gives [].
            var docs = db.projectdocs.Where(a => a.project == project).Select(a=> new {a.documents});

            // AllowGet lets MVC answer a GET request with JSON; without it, such a request is
            // refused.
            return Json(docs, JsonRequestBehavior.AllowGet); 
        }
    }
}
