using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.Entity;
using System;
using AlneRio.Models;
using System.Data.SqlClient;
using System.Data.Entity.Validation;
using System.IO;
namespace AlneRio.Controllers
{
    public partial class MastersController : Controller
    {
        public ActionResult DocumentApprov()
        {
            var Pre = db.Prebir
                .Where(ab => ab.status == 1);
            ViewBag.prebir = Pre;
            return View();
        }
        [HttpPost]
        public ActionResult Cancelled(HttpPostedFileBase file, string commentFile, string name, string Gencode)
        {
            string fname = "";
            if (file != null)
            {
                if (file.ContentType == "application/pdf" )
                {

                    string file_ext = ".pdf";
                    fname = ToFileNamePart(name) + DateTime.Now.ToString("ddMMyyyy_hhmmssffftt") + file_ext;
                    file.SaveAs(Server.MapPath("/CancelledFile/") + fname);

                    AlneRio.Models.Cancel cancel = new AlneRio.Models.Cancel
                    {

                        generatedcode = Gencode,
                        accountname = name,
                        document_attach = "/CancelledFile/" + fname,
                        remarks = commentFile,
                        dateadded = DateTime.Now,
                        added_by = User.Identity.Name,
                        status = 1

                    };
                    db.cancels.Add(cancel);
                    db.Database.ExecuteSqlCommand("Update Client_Status set status ='20' where generatedcode = @p0", @Gencode ?? "");
                    db.Database.ExecuteSqlCommand("Update tbl_PRE_BIR set status ='4' where generatedcode = @p0", @Gencode ?? "");




                    db.Database.ExecuteSqlCommand("Update tbl_Aging_Report set status ='3' where generatedcode = @p0", @Gencode ?? "");

                    db.SaveChanges();
                    return Redirect("../Masters/Archive#profile4");

                  

                }
                else
                {
                    ViewBag.Message = "ERROR: file must pdf";

                }

            }
            return View();
        }

        [HttpPost]
        public ActionResult PullOut(HttpPostedFileBase file, string commentFile, string name, string Gencode)
        {
            string fname = "";
            if (file != null)
            {
                if (file.ContentType == "application/pdf" )
                {

                    string file_ext = ".pdf";
                    fname = ToFileNamePart(name) + DateTime.Now.ToString("ddMMyyyy_hhmmssffftt") + file_ext;
                    file.SaveAs(Server.MapPath("/CancelledFile/") + fname);

                    AlneRio.Models.PullOut pullOut = new AlneRio.Models.PullOut
                    {
                        accountname = name,
                        generatedcode = Gencode,
                        document_attach = "/CancelledFile/" + fname,
                        remarks = commentFile,
                        dateadded = DateTime.Now,
                        added_by = User.Identity.Name,
                        status = 1
                    };
                    db.pullouts.Add(pullOut);

                    db.Database.ExecuteSqlCommand("Update Client_Status set status ='21' where generatedcode = @p0", @Gencode ?? "");
                    db.Database.ExecuteSqlCommand("Update tbl_PRE_BIR set status ='3' where generatedcode = @p0", @Gencode ?? "");




                    db.Database.ExecuteSqlCommand("Update tbl_Aging_Report set status ='2' where generatedcode = @p0", @Gencode ?? "");

                    db.SaveChanges();
                    return Redirect("../Masters/DocumentApprov");

                }
                else
                {
                    ViewBag.Message = "ERROR: file must pdf";
                  
                }
            }
            return View();
        }
        [System.Web.Mvc.HttpPost]
        public string UpdateClientAprrove(int id)
        {
            var generatedcode = db.Prebir.Where(g => g.id == id).FirstOrDefault().generatedcode;
            DateTime theDate = DateTime.Now;
            string dateString = string.Format("{0:yyyy-MM-dd}", theDate);
          
            db.Database.ExecuteSqlCommand("Update Client_Status set status ='2' where generatedcode = @p0", @generatedcode ?? "");
            db.Database.ExecuteSqlCommand("Update tbl_PRE_BIR set status ='2', approve_by=@p0, date_approve=@p1 where generatedcode = @p2", User.Identity.Name ?? "", dateString, @generatedcode ?? "");
                  
            db.SaveChanges();
            
            return "updatedclientapprove";



        }
        [System.Web.Mvc.HttpPost]
        public string UpdateStatusAprrove(int id)
        {
            AlneRio.Models.ClientInfoStatus account = db.Account.Find(id);
            account.status = 2;


            db.Entry(account).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return "updatestatusapprove";
        }
        [System.Web.Mvc.HttpPost]
        public string UpdateClientPullOut(string Generated)
        {
            try
            {
                db.Database.ExecuteSqlCommand("Update Client_Status set status ='21' where generatedcode = @p0", @Generated ?? "");
                db.SaveChanges();

                return "updatedclientapprove";
            }
            catch
            {
                return "Error";
            }

        }
        [System.Web.Mvc.HttpPost]
        public string UpdatePreBIRPullOut(string Generated)
        {
            try
            { 
           
                db.Database.ExecuteSqlCommand("Update tbl_PRE_BIR set status ='3' where generatedcode = @p0", @Generated ?? "");
                db.SaveChanges();

                return "updatedclientapprove";
            }
            catch
            {
                return "Error";
            }

        }
        public ActionResult ClientInfo()
        {
            Account_list();
            Development_list();
            Project_list();
            Location_list();
            Financing_list();
            RDLocation_list();
            AssessorLocation_list();

            var CIS = db.Account.Where(ab => ab.status == 1)
            .OrderByDescending(ab => ab.dateadded);
            ViewBag.CIS = CIS;
            return View();
        }
        [System.Web.Mvc.HttpPost]
        public string Save_Account(string Acc, string gencode, string Pro, string Com_name, string Locat, string rdloct
            , string assloct, string Financ, string fullpay,string unit)
        {
            string message = "";
        

            if (db.Account.Where(a => a.account == Acc && a.unit_no == unit).Count() > 0)
            {
                message = "Account already created for this unit.";
            }
            else
            {
                AlneRio.Models.ClientInfoStatus Client_Account = new AlneRio.Models.ClientInfoStatus();

                Client_Account.account = Acc;
                Client_Account.generatedcode = gencode;
                Client_Account.project = Pro;
                Client_Account.company_name = Com_name;
                Client_Account.location = Locat;
                Client_Account.rd_location = rdloct;
                Client_Account.ass_location = assloct;
                Client_Account.financing = Financ;
                Client_Account.notice_of_fullpayment_date = string.IsNullOrEmpty(fullpay) ? (DateTime?)null : Convert.ToDateTime(fullpay);
                Client_Account.unit_no = unit;
                Client_Account.status = 1;
                Client_Account.added_by = User.Identity.Name;
                Client_Account.dateadded = DateTime.Now;

                db.Account.Add(Client_Account);
                db.SaveChanges();
                message = "saveaccount";
            }



            return message;

        }
        public ActionResult Archive()
        {

            var pullout = db.Prebir
                .Where(ab => ab.status == 3);
            ViewBag.PullOut = pullout;


            var cancel = db.Prebir
                .Where(ab => ab.status == 4);
            ViewBag.Cancel = cancel;

            return View();
        }
        public ActionResult Pullout(int id)
        {
            var PB = db.Prebir
                .Where(ab => ab.id == id);

            ViewBag.ClientAccounts = PB;



            var pullouts = db.pullouts
                .Select(ab => ab);

            ViewBag.PullOut = pullouts;


            var cancels = db.cancels
                .Select(ab => ab);

            ViewBag.Cancells = cancels;






            return View();
        }
        public ActionResult Cancelled(int id)
        {
            var PB = db.Prebir
                .Where(ab => ab.id == id);

            ViewBag.ClientAccounts = PB;



            var cancels = db.cancels
                .Select(ab => ab);

            ViewBag.Cancells = cancels;

            return View();
        }

        [HttpPost]
        public ActionResult Save_TurnOver(HttpPostedFileBase file, string txtaccount,  string txtgencode, string txtunit,string txtproject, string documentname, string titlenorod,
            string taxdecnoass, string dateforwarded, string receivedby, string turnoverby, string Remarks)
        {




            string fname = "";
            if (file != null)
            {




                if (file.ContentType == "application/pdf")
                {

                    string file_ext = ".pdf";
                    fname = ToFileNamePart(txtaccount) + " " + DateTime.Now.ToString("ddMMyyyy_hhmmssffftt") + file_ext;
                    file.SaveAs(Server.MapPath("/Documents/") + fname);

                    AlneRio.Models.TurnOver TOContent = new AlneRio.Models.TurnOver
                    {
                        doc_path = "/Documents/" + fname,
                        account = txtaccount,
                        generatedcode= txtgencode,
                        unit_no = txtunit,
                        project =  txtproject,
                        document_name = documentname,
                        title_no = titlenorod,
                        tax_dec_no = taxdecnoass,
                        date_forwarded = string.IsNullOrEmpty(dateforwarded) ? (DateTime?)null : Convert.ToDateTime(dateforwarded),
                        received_by = receivedby,
                        turn_over_by = turnoverby,
                        remarks = Remarks,
                        date_added = DateTime.Now,
                        added_by = User.Identity.Name,
                        status = 1


                    };
                    db.turnovers.Add(TOContent);
                    db.SaveChanges();
                    return Redirect("../Masters/TurnOver");

                }
                else
                {
                    TempData["Message"] = "ERROR: file must pdf";

                }
            }
            else
            {
                TempData["Message"] = "ERROR: file must be uploaded";
            }


            return Redirect("../Masters/TurnOver");
        }
        [System.Web.Mvc.HttpPost]
        public string UpdateClientSatatusTurnOver(string Generated)
        {
            try
            {
                db.Database.ExecuteSqlCommand("Update Client_Status set status ='8', date_Turn_over_Done = @p0, date_Turn_over_by_Done = @p1 where generatedcode = @p2", DateTime.Now.ToString(), User.Identity.Name ?? "", @Generated ?? "");
                db.SaveChanges();

                return "updatedclientapprove";
            }
            catch
            {
                return "Error";
            }

        }
    }

}
