/*
 * Controller actions that filter accounts and related records by numeric status and hand the query
 * results to views through ViewBag keys. Each action builds LINQ queries against one database
 * context and returns without running them, so each query runs only when its view enumerates it.
 * RandomString builds codes of uppercase letters and digits from one shared Random.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AlneRio.Models;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using AlneRio.Controllers;
using Newtonsoft.Json;

namespace AlneRio.Controllers
{
    public partial class MastersController : Controller
    {
        // GET: Masters
        private static Random random = new Random();
        /// <summary>
        /// One context per controller instance; the queries placed in ViewBag need it to stay open
        /// until the view has rendered.
        /// </summary>
        private UsersContext db = new UsersContext();

        public ActionResult DocumentStatus()
        {


            // Accounts with status below 8, newest first; TurnOverViewHistory takes exactly status
            // 8, so the two lists never share an account.
            IOrderedQueryable<ClientInfoStatus> ClientInfoStatusesIndex = from ab in db.Account
                                                                     where ab.status < 8 
                                                                     orderby ab.dateadded descending
                                                                     select ab;



            ViewBag.CIS = ClientInfoStatusesIndex;
            IQueryable<ExportExcel> export = from ab in db.exportExcels
                                             where ab.status == 1
                                             select ab;
            ViewBag.EXPORT = export;
            return View();
        }
        public ActionResult TurnOver()
        {

            // Only status 7, so these accounts are a subset of the DocumentStatus list.
            IQueryable<ClientInfoStatus> forprocess = from ab in db.Account
                                                                     where ab.status == 7
                                                                     select ab;
         

            ViewBag.forprocess = forprocess;


            IOrderedQueryable<TurnOver> TurnOver = from ab in db.turnovers
                                           where ab.status == 1
                                           orderby ab.date_added descending
                                           select ab;



            ViewBag.TurnOver = TurnOver;



            // ROD and assessor rows are filtered only by status, not by account, so the view gets
            // every active row and must match them itself.
            IQueryable<ROD> rod = from prod in db.rods where prod.status == 1 select prod;

            ViewBag.rod = rod;

            IQueryable<Assessor> ass = from prod in db.assessors where prod.status == 1 select prod;

            ViewBag.ass = ass;

            // Same query as the DocumentStatus export list, stored under a different ViewBag key.
            IQueryable<ExportExcel> exportprebirs = from ab in db.exportExcels where  ab.status == 1 select ab;
            ViewBag.exportprebir = exportprebirs;

            return View();
        }

        public ActionResult TurnOverViewHistory()
        {

            IOrderedQueryable<ClientInfoStatus> tcomplete = from ab in db.Account
                                                                     where ab.status == 8
                                                                     orderby ab.dateadded descending
                                                                     select ab;


            ViewBag.CIS = tcomplete;

            return View();
         
        }

        /// <summary>
        /// The id filters only the client query; if no account matches, the view gets an empty
        /// sequence, not null.
        /// </summary>
        public ActionResult AccountHistory(int id)
        {

            IQueryable<ClientInfoStatus> client = from ab in db.Account
                                                  where ab.id == id
                                                  select ab;

            ViewBag.client = client;

            // PreBIR rows are selected at status 2, whereas the other stage tables here use status
            // 1.
            IQueryable<PreBIR> prebir = from pb in db.Prebir where pb.status == 2 select pb;

            ViewBag.prebir = prebir;

            IQueryable<BIR> bir = from br in db.bir where br.status == 1 select br;
            ViewBag.bir = bir;

            IQueryable<Pre_ROD> prerod = from prod in db.prerod where prod.status == 1 select prod;

            ViewBag.prerod = prerod;

            IQueryable<ROD> rod = from prod in db.rods where prod.status == 1 select prod;

            ViewBag.rod = rod;

            IQueryable<PRE_ASSESSOR> preass = from prod in db.preassessors where prod.status == 1 select prod;

            ViewBag.preass = preass;

            IQueryable<Assessor> ass = from prod in db.assessors where prod.status == 1 select prod;

            ViewBag.ass = ass;

            // Documents are not filtered at all; every row is passed to the view.
            IQueryable<Document> docs = from ab in db.documents select ab;

            ViewBag.docs = docs;
            return View();
        }

        /// <summary>
        /// The shared Random instance is not thread safe, so concurrent requests take turns on it;
        /// codes are predictable and unsuitable as secrets.
        /// </summary>
        public static string RandomString(int length)
        {
            // There are 36 symbols, each picked independently; a length of 6 gives six of them, a
            // length of 0 gives an empty string, and a negative length makes Enumerable.Repeat
            // throw.
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            lock (random)
            {
                // ToArray forces every random.Next call to run inside the lock, because the Select
                // is lazy until something enumerates it.
                return new string(Enumerable.Repeat(chars, length)
                    .Select(s => s[random.Next(s.Length)]).ToArray());
            }
        }

  
    }
}
