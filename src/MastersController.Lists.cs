/*
 * Runs two POST actions that change a client's status, plus private helpers that load active
 * lookup rows into ViewBag as Value/Text pairs. The delete action first checks the Account table
 * for the given name and returns a message on a match. Otherwise it marks the client deleted by
 * stamping the date and user and setting status 2, without removing the row. The turnover action
 * updates Client_Status by generated code through a SQL command. Every helper uses the shared db
 * context and keeps only rows with status 1.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AlneRio.Models;
using System.Data;
using System.Data.Entity;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace AlneRio.Controllers
{
    public partial class MastersController : Controller
    {
        //Delete Client
        [HttpPost]
        public string GetNameFromMasterInput(int id, string name)
        {
            string m = "";
            // Any Account row whose account equals name blocks the deletion, and that message is
            // returned instead.
            if (db.Account.Where(pr => pr.account == name).Count() > 0)
            {
                m = "Oops this account was already exist from other table.";
            }
            else
            {
                Client client = db.client.Find(id);             
                client.deletedate = DateTime.Now;
                client.deletedby = User.Identity.Name;
                client.status = 2;
                db.Entry(client).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedclientstatus";
            }
            return m;
        }
        //Edit for Client for Turnover
        [HttpPost]
        public string UpdateTurnOverClient(string generatedcode)
        {
            try
            {
                // The {0}..{2} placeholders are sent as SQL parameters. A null user or code
                // becomes an empty string, so a null code matches only rows whose generatedcode is
                // empty. The date goes in as text from ToString, so its format follows the server
                // culture.
                db.Database.ExecuteSqlCommand("Update Client_Status set status ='7', dateupdate_TurnOver = {0}, updated_by_TurnOver = {1} where generatedcode = {2}", DateTime.Now.ToString(), User.Identity.Name ?? "", generatedcode ?? "");
                db.SaveChanges();
                return "updatedclientstatus";
            }
            catch
            {
                // Any exception from the update or save is reported to the caller as "Error"
                // instead of propagating.
                return "Error";
            }
        }

        //Methods in Controlling
        #region Methods in Controlling
        private void Account_list()
        {
            // Value packs the name, id and unit_no joined by '*', e.g. "Last, First Middle*12*4A",
            // so the receiving side can split it. Text shows only the name.
            var accounts = db.client.Where(x => x.status == 1).Select(x => new { Value = x.lastname + ", " + x.firstname + " " + x.middlename +"*"+ x.id + "*"+x.unit_no, Text = x.lastname + ", " + x.firstname + " " + x.middlename }).ToList();
            ViewBag.account = accounts;
        }

        private void Development_list()
        {
            var developers = db.developers.Where(x => x.status == 1).Select(x => new { Value = x.developer, Text = x.developer }).ToList();
            ViewBag.development = developers;
        }

        private void Project_list()
        {
            var projects = db.project.Where(x => x.status == 1).Select(x => new { Value = x.project, Text =  x.project }).ToList();
            ViewBag.proj = projects;
        }

        private void Location_list()
        {
            var locations = db.location.Where(x => x.status == 1).Select(x => new { Value = x.location, Text = x.location}).ToList();
            ViewBag.location = locations;
        }

        private void RDLocation_list()
        {
            var rdLocations = db.rdlocation.Where(x => x.status == 1).Select(x => new { Value = x.rd_location, Text = x.rd_location }).ToList();
            ViewBag.rdlocation = rdLocations;
        }

        private void AssessorLocation_list()
        {
            var assessorLocations = db.asseslocation.Where(x => x.status == 1).Select(x => new { Value = x.assessor_location, Text = x.assessor_location }).ToList();
            ViewBag.assesslocation = assessorLocations;
        }

        private void Financing_list()
        {
            var financings = db.financings.Where(x => x.status == 1).Select(x => new { Value = x.financing, Text = x.financing }).ToList();
            ViewBag.financ = financings;
        }

        private void UploadFile_list()
        {
            var projects = db.projectdocs.Where(x => x.status == 1).Select(x => new { Value = x.project, Text = x.project }).ToList();
            // Anonymous objects compare by Value and Text, so a project listed by several
            // documents appears only once.
            var distinctProjects = projects.Distinct();
            ViewBag.project = distinctProjects;
        }

        #endregion
    }
}
