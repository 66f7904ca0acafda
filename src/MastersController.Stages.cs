/*
 * HTTP POST actions that record each stage of a client's document processing through the
 * controller's db context. They cover aging-report submission and release dates, per-account stage
 * timestamps and status codes, and new or edited BIR, Pre-ROD, ROD, Pre-Assessor, Assessor and
 * client-docs records. Each action either loads a row with Find or builds a new entity, then
 * copies the posted values onto it. Where the entity tracks them, it stamps the current user and
 * server time, then commits with SaveChanges in the same request. Each returns a short string
 * token instead of a view, so the caller can tell which save ran. Account status is either
 * advanced from a posted value or set to a fixed stage number.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using AlneRio.Models;
using System.Data.Entity;
using System.Net.Mail;
using System.Web.Hosting;

namespace AlneRio.Controllers
{
    public partial class MastersController : Controller
    {

        /// <summary>
        /// Records BIR submission and release dates on an aging report. Each date is kept three
        /// ways: the full DateTime, a month-name string and a four-digit year string. All three
        /// must be written together, or the text columns stop matching the date. It writes exactly
        /// the same columns as Save_BIRAgingReportIHFBank; only the returned token differs.
        /// </summary>
        [HttpPost]
        public string Save_BIRAgingReportHDMFRealesSubmission(int id, DateTime Sub, DateTime Rel)
        {

            // Find returns null when no row has this id. The first assignment below then throws,
            // and with no catch here the request fails instead of returning a token.
            AgingReport p = db.agingreports.Find(id);
            // The MMMM format gives the full month name in the current culture, so the stored text
            // depends on the server's culture settings. Under an English culture a September date
            // yields "September", while yyyy always gives four digits.
            p.monthsubactbir = string.Format("{0:MMMM}", Sub);
            p.yearsubactbir = string.Format("{0:yyyy}", Sub);
            p.submission_date_bir = Sub;
            p.monthreabir = string.Format("{0:MMMM}", Rel);
            p.yearreabir = string.Format("{0:yyyy}", Rel);
            p.released_date_bir = Rel;

            // Marking the entry Modified flags every mapped property, so SaveChanges writes the
            // whole row rather than only the six columns set above.
            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingbir";
        }


        /// <summary>
        /// Same column writes as the HDMF variant above; the two stay identical only if they are
        /// edited together. Only the token, saveagingbirihfbank, tells them apart.
        /// </summary>
        [HttpPost]
        public string Save_BIRAgingReportIHFBank(int id, DateTime Sub, DateTime Rel)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthsubactbir = string.Format("{0:MMMM}", Sub);
            p.yearsubactbir = string.Format("{0:yyyy}", Sub);
            p.submission_date_bir = Sub;
            p.monthreabir = string.Format("{0:MMMM}", Rel);
            p.yearreabir = string.Format("{0:yyyy}", Rel);
            p.released_date_bir = Rel;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingbirihfbank";
        }


        /// <summary>
        /// Sets only the three ROD submission columns and leaves the release columns as stored.
        /// Update_RODAgingReportSubmitted performs the identical write and returns the same token.
        /// </summary>
        [HttpPost]
        public string Save_RODAgingReportSubmitted(int id, DateTime Sub)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthsubrod = string.Format("{0:MMMM}", Sub);
            p.yearsubrod = string.Format("{0:yyyy}", Sub);
            p.date_submitted_rod = Sub;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingrod";
        }

        /// <summary>
        /// Release counterpart of the previous action; it touches only the three ROD release
        /// columns. Every ROD aging action returns saveagingrod, so the token cannot tell a
        /// submission save from a release save.
        /// </summary>
        [HttpPost]
        public string Save_RODAgingReportRealeas(int id, DateTime Relesa)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthrearod = string.Format("{0:MMMM}", Relesa);
            p.yearrearod = string.Format("{0:yyyy}", Relesa);
            p.date_released_rod = Relesa;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingrod";
        }

        /// <summary>
        /// Writes both ROD column sets before a single SaveChanges, so the submission and release
        /// dates commit together in one save.
        /// </summary>
        [HttpPost]
        public string Save_RODAgingReportSubRel(int id, DateTime Sub, DateTime Relesa)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthsubrod = string.Format("{0:MMMM}", Sub);
            p.yearsubrod = string.Format("{0:yyyy}", Sub);
            p.date_submitted_rod = Sub;

            p.monthrearod = string.Format("{0:MMMM}", Relesa);
            p.yearrearod = string.Format("{0:yyyy}", Relesa);
            p.date_released_rod = Relesa;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingrod";
        }

        /// <summary>
        /// Same write and token as Save_RODAgingReportSubmitted: the month name, year text and date
        /// of the ROD submission.
        /// </summary>
        [HttpPost]
        public string Update_RODAgingReportSubmitted(int id, DateTime Sub)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthsubrod = string.Format("{0:MMMM}", Sub);
            p.yearsubrod = string.Format("{0:yyyy}", Sub);
            p.date_submitted_rod = Sub;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingrod";
        }

        /// <summary>
        /// Same write and token as Save_RODAgingReportRealeas, touching only the ROD release
        /// columns.
        /// </summary>
        [HttpPost]
        public string Update_RODAgingReportReales(int id, DateTime Relesa)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthrearod = string.Format("{0:MMMM}", Relesa);
            p.yearrearod = string.Format("{0:yyyy}", Relesa);
            p.date_released_rod = Relesa;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingrod";
        }

        /// <summary>
        /// Stores the pre-assessor submission date with its month name and year text. The matching
        /// assessor release date is written separately by Save_AssessorAgingReport.
        /// </summary>
        [HttpPost]
        public string Save_PreAssessorAgingReport(int id, DateTime comass)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthsubpreass = string.Format("{0:MMMM}", comass);
            p.yearsubprea = string.Format("{0:yyyy}", comass);
            p.date_submitted_preassessors = comass;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingpreass";
        }

        /// <summary>
        /// Writes only the assessor release columns and leaves the pre-assessor submission fields
        /// as they were stored.
        /// </summary>
        [HttpPost]
        public string Save_AssessorAgingReport(int id, DateTime RelAss)
        {

            AgingReport p = db.agingreports.Find(id);
            p.monthreaass = string.Format("{0:MMMM}", RelAss);
            p.yearreaass = string.Format("{0:yyyy}", RelAss);
            p.date_released_assessors = RelAss;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "saveagingass";
        }

        
        /// <summary>
        /// Stamps the pre-BIR update time and user on the client account without changing its
        /// status. Unlike the status actions further down it has no catch, so an unknown id
        /// surfaces as an exception rather than the Error token.
        /// </summary>
        [HttpPost]
        public string UpdateClientstatus(int id)
        {
         
                ClientInfoStatus p = db.Account.Find(id);
               
                // DateTime.Now is server local time, not UTC, as with every timestamp these
                // actions write.
                p.dateupdate_prebir = DateTime.Now;
                p.updated_by_prebir = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                 return "updatedclientstatus";

           
        }

        /// <summary>
        /// Writes the same two BIR columns as UpdateBIR but without its catch, and returns
        /// updatedclientstatus like UpdateClientstatus.
        /// </summary>
        [HttpPost]
        public string UpdateClientDateBIR(int id)
        {

            ClientInfoStatus p = db.Account.Find(id);

            p.dateupdate_bir = DateTime.Now;
            p.updated_by_bir = User.Identity.Name;
            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "updatedclientstatus";


        }


        /// <summary>
        /// Advances the account status by one from the value the caller posts, not from the stored
        /// status. Posting 3 stores 4, and two requests that both post 3 both store 4 rather than
        /// reaching 5. The columns it stamps are the ROD update time and user.
        /// </summary>
        [HttpPost]
        public string UpdateClientstatusBIR(int id,int status)
        {
            // Any failure, whether a null account from Find or an error from SaveChanges, is
            // caught and reported only as the Error token; the exception detail is not kept.
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.status = status + 1;
                p.dateupdate_rod = DateTime.Now;
                p.updated_by_rod = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedclientstatusbir";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Same posted-value-plus-one rule as UpdateClientstatusBIR, stamping the pre-assessor
        /// update columns.
        /// </summary>
        [HttpPost]
        public string UpdateClientstatusPreAss(int id, int status)
        {
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.status = status + 1;
                p.dateupdate_preassessor = DateTime.Now;
                p.updated_by_preassessor = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedclientstatuspreass";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Same posted-value-plus-one rule, stamping the assessor update columns that
        /// UpdateAssessor also writes.
        /// </summary>
        [HttpPost]
        public string UpdateClientstatusAss(int id, int status)
        {
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.status = status + 1;
                p.dateupdate_assessor = DateTime.Now;
                p.updated_by_assessor = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedclientstatusass";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Same posted-value-plus-one rule, stamping the pre-ROD columns. UpdatePreROD writes those
        /// same columns but forces status 4 instead.
        /// </summary>
        [HttpPost]
        public string UpdateClientstatusPREROD(int id, int status)
        {
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.status = status + 1;
                p.dateupdate_prerod = DateTime.Now;
                p.updated_by_prerod = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedclientstatusprerod";
            }
            catch
            {
                return "Error";
            }
        }

        

        /// <summary>
        /// Creates a BIR record for a client from form strings. Each of the three dates is parsed
        /// only when non-empty, so a blank field leaves that property at its default. A non-empty
        /// value that Convert.ToDateTime cannot parse in the current culture throws
        /// FormatException, and with no catch nothing is saved. A new record here starts at status
        /// 1.
        /// </summary>
        [HttpPost]
        public string Save_BIR(string genecode, string Sub, string Rel, string BIRLOC, 
            string RODLOC, string ASSLOC, string ecarexdate, string ecar, 
            string ecarhide, string ecarhideONE, string ecarhideTWO, string ecarhideTREE, string ecarhideFOUR, string name, string RemBIR)
        {

            BIR p = new BIR();
            if (!string.IsNullOrEmpty(Sub))
            {
                p.submission = Convert.ToDateTime(Sub);
            }

            if (!string.IsNullOrEmpty(Rel))
            {
                p.released = Convert.ToDateTime(Rel);
            }
            if (!string.IsNullOrEmpty(ecarexdate))
            {
                p.ecar_expirry_date = Convert.ToDateTime(ecarexdate);
            }
            // genecode and name tie the record to its client; both are stored as given, with no
            // lookup against existing accounts.
            p.generatedcode = genecode;
            p.bir_location = BIRLOC;
            p.rod_location = RODLOC;
            p.assessor_location = ASSLOC;
            p.ecar_no = ecar;
            p.ecar_no_hide = ecarhide;
            p.ecar_no_hide_one = ecarhideONE;
            p.ecar_no_hide_two = ecarhideTWO;
            p.ecar_no_hide_tree = ecarhideTREE;
            p.ecar_no_hide_four = ecarhideFOUR;
            p.remarks = RemBIR;
            p.added_by = User.Identity.Name;
            p.dateadded = DateTime.Now;
            p.status = 1;
            p.account = name;
            db.bir.Add(p);
            db.SaveChanges();


            return "savebir";
        }


        /// <summary>
        /// Edits an existing BIR record with two different rules. Dates keep their stored value
        /// when the posted string is blank. The ECAR numbers and remarks are assigned even when
        /// null or empty, so a form that omits one clears it. The code, account and location fields
        /// set at creation are not touched.
        /// </summary>
        [HttpPost]
        public string Update_BIR( int id,string Sub, string Rel,string ecar, string ecarhide,
             string ecarhideONE, string ecarhideTWO, string ecarhideTREE, string ecarhideFOUR, string ecarexdate, string RemBIR)
        {



            // No catch here: an unknown id makes p null, and the first assignment throws.
            BIR p = db.bir.Find(id);
            if (!string.IsNullOrEmpty(Sub))
            {
                p.submission = Convert.ToDateTime(Sub);
            }

            if (!string.IsNullOrEmpty(Rel))
            {
                p.released = Convert.ToDateTime(Rel);
            }
            if (!string.IsNullOrEmpty(ecarexdate))
            {
                p.ecar_expirry_date = Convert.ToDateTime(ecarexdate);
            }
            p.ecar_no = ecar;
            p.ecar_no_hide = ecarhide;
            p.ecar_no_hide_one = ecarhideONE;
            p.ecar_no_hide_two = ecarhideTWO;
            p.ecar_no_hide_tree = ecarhideTREE;
            p.ecar_no_hide_four = ecarhideFOUR;
            p.remarks = RemBIR;
            // Edits stamp date_updated and updated_by; the added_by and dateadded values from
            // creation stay as they were.
            p.date_updated = DateTime.Now;
            p.updated_by = User.Identity.Name;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "updatedbir";
        }


        /// <summary>
        /// Stamps the BIR update time and user on the account, the same writes as
        /// UpdateClientDateBIR. Here, though, failures return Error and success returns updatedBIR.
        /// </summary>
        [HttpPost]
        public string UpdateBIR(int id)
        {
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.dateupdate_bir = DateTime.Now;
                p.updated_by_bir = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedBIR";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Creates a Pre-ROD checklist for a client. The int parameters are copied straight into
        /// their columns with no range check, so whatever codes the form posts for each document
        /// are stored unchanged. The three dates are parsed only when non-empty.
        /// </summary>
        [HttpPost]
        public string Save_Pre_ROD(string genecode, string Tit, string Titavil, string Com,string name, 
            int ecar, int doas, int dor, int sec,int tdcts, 
            int spa, int ttax, int lma, int title, int tc, int bir, int secbylaws, string Rema)
        {
            Pre_ROD n = new Pre_ROD();
            if (!string.IsNullOrEmpty(Tit))
            {
                n.title_request_ate = Convert.ToDateTime(Tit);
            }
            if (!string.IsNullOrEmpty(Titavil))
            {
                n.title_availability_date = Convert.ToDateTime(Titavil);
            }
            if (!string.IsNullOrEmpty(Com))
            {
                n.date_completed = Convert.ToDateTime(Com);
            }
            n.accountname = name;
            n.generatedcode = genecode;
            n.addedby = User.Identity.Name;
            n.dateadded = DateTime.Now;
            n.ecar = ecar;
            n.doas = doas;
            n.dor = dor;
            n.sec_cert = sec;
            n.td_ctc = tdcts;
            n.spa = spa;
            n.t_tax = ttax;
            n.lma = lma;
            n.title = title;
            n.tc = tc;
            n.bir = bir;
            n.sec_cert_bylaws_sec_reg = secbylaws;
            n.remarks = Rema;
            n.status = 1;
            db.prerod.Add(n);
            db.SaveChanges();
            return "saveprerod";
        }

        /// <summary>
        /// Writes Pre-ROD values to an ExportExcel row as raw strings with no date parsing, so the
        /// text is kept exactly as the caller formatted it. Every value, including an empty one,
        /// replaces the stored text. documentstatus is also written by Save_ExportPre_Assessor, so
        /// the later call's value is what remains.
        /// </summary>
        [HttpPost]
        public string Save_Pre_RODExporttoExcel(int id, string Tit, string Titavil, string Com, string Rema, string PreRodDocsStatus)
        {

            ExportExcel p = db.exportExcels.Find(id);
            p.titlerequestdate = Tit;
            p.titleavailabilitydate = Titavil;
            p.datecompleted = Com;
            p.documentstatus = PreRodDocsStatus;
            p.remarks2 = Rema;
            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "updatedexportprebir";
        }

        /// <summary>
        /// Edits a Pre-ROD checklist: dates keep their stored value when blank, while the flags and
        /// remarks are replaced as posted. Everything is inside the try, so a bad date string, an
        /// unknown id or a save failure all return Error. Nothing is committed in those cases,
        /// because SaveChanges is the only step that writes.
        /// </summary>
        [HttpPost]
        public string Update_PreROD(int id, string Tit, string Titavil, string Com, 
            int ecar, int doas, int dor, int sec, int tdcts,
            int spa, int ttax, int lma, int title, int tc, int bir, int secbylaws, string Rema)
        {

            try
            {
                Pre_ROD p = db.prerod.Find(id);
                if (!string.IsNullOrEmpty(Tit))
                {
                    p.title_request_ate = Convert.ToDateTime(Tit);
                }
                if (!string.IsNullOrEmpty(Titavil))
                {
                    p.title_availability_date = Convert.ToDateTime(Titavil);
                }
                if (!string.IsNullOrEmpty(Com))
                {
                    p.date_completed = Convert.ToDateTime(Com);
                }
                p.ecar = ecar;
                p.doas = doas;
                p.dor = dor;
                p.sec_cert = sec;
                p.td_ctc = tdcts;
                p.spa = spa;
                p.t_tax = ttax;
                p.lma = lma;
                p.title = title;
                p.tc = tc;
                p.bir = bir;
                p.sec_cert_bylaws_sec_reg = secbylaws;
                p.remarks = Rema;
                p.date_updated = DateTime.Now;
                p.updated_by = User.Identity.Name;

                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();


                return "updatedPreROD";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Moves the account to fixed status 4 whatever its current status, and stamps the pre-ROD
        /// update columns.
        /// </summary>
        [HttpPost]
        public string UpdatePreROD(int id)
        {
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.status = 4;
                p.dateupdate_prerod = DateTime.Now;
                p.updated_by_prerod = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedprerod";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Creates a ROD record that includes mortgage submission and release dates; Save_RODOne is
        /// the same write without them. All four dates are optional and parsed only when non-empty,
        /// and a new record starts at status 1.
        /// </summary>
        [HttpPost]
        public string Save_ROD(string name, string genecode ,string Sub, string Relesa, string BirLOC, 
            string RodLOC, string AssLOC,string Morgatsub, string Morgatrel,
            string Eped, string epedhide,string epedhideONE, string epedhideTWO, string epedhideTREE, string epedhideFOUR, 
            string Title, string titlehide, string titlehideONE, string titlehideTWO, 
            string titlehideTREE, string titlehideFOUR, string Rem)
        {
            ROD p = new ROD();
            if (!string.IsNullOrEmpty(Sub))
            {
                p.date_submitted = Convert.ToDateTime(Sub);
            }

            if (!string.IsNullOrEmpty(Relesa))
            {
                p.date_released = Convert.ToDateTime(Relesa);
            }

            if (!string.IsNullOrEmpty(Morgatsub))
            {
                p.mortgage_sub = Convert.ToDateTime(Morgatsub);
            }

            if (!string.IsNullOrEmpty(Morgatrel))
            {
                p.mortgage_rel = Convert.ToDateTime(Morgatrel);
            }
            p.account = name;
            p.generatedcode = genecode;
            p.bir_location = BirLOC;
            p.rod_location = RodLOC;
            p.assessor_location = AssLOC;
            p.epeb_no = Eped;
            p.eped_no_hide = epedhide;
            p.eped_no_hide_one = epedhideONE;
            p.eped_no_hide_two = epedhideTWO;
            p.eped_no_hide_tree = epedhideTREE;
            p.eped_no_hide_four = epedhideFOUR;
            p.title_no = Title;
            p.title_no_hide = titlehide;
            p.title_no_hide_one = titlehideONE;
            p.title_no_hide_two = titlehideTWO;
            p.title_no_hide_tree = titlehideTREE;
            p.title_no_hide_four = titlehideFOUR;
 
            p.addedby = User.Identity.Name;
            p.dateadded = DateTime.Now;
            p.status = 1;
            p.remarks = Rem;

            db.rods.Add(p);
            db.SaveChanges();

            return "saverod";
        }

        /// <summary>
        /// Same as Save_ROD except that mortgage_sub and mortgage_rel are never set and stay at
        /// their defaults on the new record. It returns saverodone so the caller can tell which
        /// form saved.
        /// </summary>
        [HttpPost]
        public string Save_RODOne(string name, string genecode, string Sub, string Relesa,  
            string Eped, string BirLOC, string RodLOC, string AssLOC,
            string epedhide, string epedhideONE, string epedhideTWO, string epedhideTREE, string epedhideFOUR,
            string Title, string titlehide, string titlehideONE, string titlehideTWO,
            string titlehideTREE, string titlehideFOUR, string Rem)
        {
            ROD p = new ROD();
            if (!string.IsNullOrEmpty(Sub))
            {
                p.date_submitted = Convert.ToDateTime(Sub);
            }

            if (!string.IsNullOrEmpty(Relesa))
            {
                p.date_released = Convert.ToDateTime(Relesa);
            }
           
            

            p.account = name;
            p.generatedcode = genecode;
            p.bir_location = BirLOC;
            p.rod_location = RodLOC;
            p.assessor_location = AssLOC;
            p.epeb_no = Eped;
            p.eped_no_hide = epedhide;
            p.eped_no_hide_one = epedhideONE;
            p.eped_no_hide_two = epedhideTWO;
            p.eped_no_hide_tree = epedhideTREE;
            p.eped_no_hide_four = epedhideFOUR;
            p.title_no = Title;
            p.title_no_hide = titlehide;
            p.title_no_hide_one = titlehideONE;
            p.title_no_hide_two = titlehideTWO;
            p.title_no_hide_tree = titlehideTREE;
            p.title_no_hide_four = titlehideFOUR;
            p.addedby = User.Identity.Name;
            p.dateadded = DateTime.Now;
            p.status = 1;
            p.remarks = Rem;

            db.rods.Add(p);
            db.SaveChanges();

            return "saverodone";
        }

        /// <summary>
        /// Edits a ROD record. The four dates keep their stored values when blank, while the
        /// EPEB/EPED numbers, title numbers and remarks are overwritten as posted, even when empty.
        /// The update time goes to date_update.
        /// </summary>
        [HttpPost]
        public string Update_ROD(int id, string Sub,  
            string Morgatsub, string Morgatrel, string Eped, 
            string epedhide, string epedhideONE, string epedhideTWO, string epedhideTREE, string epedhideFOUR,
            string Relesa, string Title, string titlehide, string titlehideONE, string titlehideTWO, 
            string titlehideTREE, string titlehideFOUR, string Rem)
        {
            ROD p = db.rods.Find(id);
            if (!string.IsNullOrEmpty(Sub)) { 
            p.date_submitted = Convert.ToDateTime(Sub);
            }
            if (!string.IsNullOrEmpty(Relesa))
            {
                p.date_released = Convert.ToDateTime(Relesa);
            }
            if (!string.IsNullOrEmpty(Morgatsub)) {
                p.mortgage_sub = Convert.ToDateTime(Morgatsub);
            }
            if (!string.IsNullOrEmpty(Morgatrel)) {
                p.mortgage_rel = Convert.ToDateTime(Morgatrel);
            }
            
            p.epeb_no = Eped;
            p.eped_no_hide = epedhide;
            p.eped_no_hide_one = epedhideONE;
            p.eped_no_hide_two = epedhideTWO;
            p.eped_no_hide_tree = epedhideTREE;
            p.eped_no_hide_four = epedhideFOUR;
            p.title_no = Title;
            p.title_no_hide = titlehide;
            p.title_no_hide_one = titlehideONE;
            p.title_no_hide_two = titlehideTWO;
            p.title_no_hide_tree = titlehideTREE;
            p.title_no_hide_four = titlehideFOUR;
            p.remarks = Rem;
            p.updated_by = User.Identity.Name;
            p.date_update = DateTime.Now;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "UpdatedRod";
        }

        /// <summary>
        /// Same as Update_ROD but never touches the mortgage dates, so records edited here keep
        /// whatever mortgage values they had. Its token UpdatedROD differs from Update_ROD's
        /// UpdatedRod only in letter case, so callers comparing tokens must match case exactly.
        /// </summary>
        [HttpPost]
        public string Update_ROD1(int id, string Sub,
             string Eped, string epedhide, string epedhideONE, string epedhideTWO, string epedhideTREE, string epedhideFOUR,
            string Relesa, string Title, string titlehide, string titlehideONE, string titlehideTWO,
            string titlehideTREE, string titlehideFOUR, string Rem)
        {
            ROD p = db.rods.Find(id);
            if (!string.IsNullOrEmpty(Sub))
            {
                p.date_submitted = Convert.ToDateTime(Sub);
            }
            if (!string.IsNullOrEmpty(Relesa))
            {
                p.date_released = Convert.ToDateTime(Relesa);
            }
            p.epeb_no = Eped;
            p.eped_no_hide = epedhide;
            p.eped_no_hide_one = epedhideONE;
            p.eped_no_hide_two = epedhideTWO;
            p.eped_no_hide_tree = epedhideTREE;
            p.eped_no_hide_four = epedhideFOUR;
            p.title_no = Title;
            p.title_no_hide = titlehide;
            p.title_no_hide_one = titlehideONE;
            p.title_no_hide_two = titlehideTWO;
            p.title_no_hide_tree = titlehideTREE;
            p.title_no_hide_four = titlehideFOUR;
            p.remarks = Rem;
            p.updated_by = User.Identity.Name;
            p.date_update = DateTime.Now;

            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "UpdatedROD";
        }


        /// <summary>
        /// Sets fixed status 5 and stamps the ROD update columns, the same columns
        /// UpdateClientstatusBIR writes with its posted-value-plus-one rule.
        /// </summary>
        [HttpPost]
        public string UpdateROD(int id)
        {
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.status = 5;
                p.dateupdate_rod = DateTime.Now;
                p.updated_by_rod = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updatedrod";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Creates a pre-assessor checklist; the int document flags are stored as posted, and a new
        /// record starts at status 1.
        /// </summary>
        [HttpPost]
        public string Save_Pre_Assessor(string name, string genecode, string comass, int ecar, int taxdec,int taxclear,
            int doas, int tl, int trantax, int swornstate,int seccert, int pic, int managecert,
            int coverpa, int other,string rempreass)
        {

            PRE_ASSESSOR p = new PRE_ASSESSOR();
            p.account = name;
            p.generatedcode = genecode;
            // The (DateTime?) cast gives both branches of the conditional the nullable type;
            // without it, null and DateTime share no type and the line does not compile. A blank
            // comass stores null, while an unparseable one throws FormatException.
            p.date_completed = string.IsNullOrEmpty(comass) ? (DateTime?)null : Convert.ToDateTime(comass);
            p.ecar = ecar;
            p.tax_dec = taxdec;
            p.tax_clearance = taxclear;
            p.doas = doas;
            p.title = tl;
            p.transfer_tax = trantax;
            p.sworn_statement = swornstate;
            p.sec_cert = seccert;
            p.picture = pic;
            p.management_cer = managecert;

            p.cover_page = coverpa;
            p.others = other;
            p.remarks = rempreass;
            p.date_added = DateTime.Now;
            p.added_by = User.Identity.Name;
            p.status = 1;
            db.preassessors.Add(p);
            db.SaveChanges();

            return "savePreAssessor";
        }

        /// <summary>
        /// Updates an ExportExcel row for the pre-assessor stage. The date goes into datesubmitted
        /// as raw text and the remarks go into remarks3. It shares documentstatus with
        /// Save_Pre_RODExporttoExcel, so the later save overwrites the earlier value.
        /// </summary>
        [HttpPost]
        public string Save_ExportPre_Assessor(int id, string DateSubPreAss, string Remarks, string PreAssDocStatus)
        {

            ExportExcel p = db.exportExcels.Find(id);
            p.datesubmitted = DateSubPreAss;
            p.documentstatus = PreAssDocStatus;
            p.remarks3 = Remarks;
            db.Entry(p).State = EntityState.Modified;
            db.SaveChanges();
            return "updateexportassessor";
        }

        /// <summary>
        /// Creates an assessor record holding tax declaration numbers for land and building. All of
        /// them are stored as the posted strings, and the record starts at status 1.
        /// </summary>
        [HttpPost]
        public string Save_Assessor(string genecode,string Rel, string name,string Tax,string birLOC, string rodLOC, string assLOC,
            string taxland,string taxlandTWO, string taxlandTREE, string taxlandFOUR,string Land, string taxbuild, string taxbuildTWO, string taxbuildTREE, string taxbuildFOUR,string RemarkAss)
        {
            Assessor p = new Assessor();
          
            p.account = name;
            p.generatedcode = genecode;
            p.bir_location = birLOC;
            p.rod_location = rodLOC;
            p.assessor_location = assLOC;
            p.tax_dec_no = Tax;
            p.tax_dex_no_land = taxland;
            p.tax_dex_no_land_two = taxlandTWO;
            p.tax_dex_no_land_tree = taxlandTREE;
            p.tax_dex_no_land_four = taxlandFOUR;
            p.land_unit_no = Land;
            p.tax_dex_no_building = taxbuild;
            p.tax_dex_no_building_two = taxbuildTWO;
            p.tax_dex_no_building_tree = taxbuildTREE;
            p.tax_dex_no_building_four = taxbuildFOUR;
          
            // Same nullable conditional as in Save_Pre_Assessor: a blank release date stores null,
            // and an unparseable one throws before anything is added.
            p.date_released = string.IsNullOrEmpty(Rel) ? (DateTime?)null : Convert.ToDateTime(Rel);
            p.remarks = RemarkAss;
            p.datea_dded = DateTime.Now;
            p.added_by = User.Identity.Name;
            p.status = 1;
            db.assessors.Add(p);
            db.SaveChanges();

            return "saveassessor";
        }

        /// <summary>
        /// Forces status 7 and stamps the assessor update columns. UpdateClientstatusAss writes the
        /// same columns but derives the status from the posted value.
        /// </summary>
        [HttpPost]
        public string UpdateAssessor(int id)
        {
            try
            {
                ClientInfoStatus p = db.Account.Find(id);
                p.status = 7;
                p.dateupdate_assessor = DateTime.Now;
                p.updated_by_assessor = User.Identity.Name;
                db.Entry(p).State = EntityState.Modified;
                db.SaveChanges();
                return "updateassessor";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// Creates a client-docs row; the int parameter name is stored as customer_id, and status
        /// and idpre_bir both start at 1. Nothing looks for an existing row first, so each post
        /// adds a new row, and repeated posts for one customer leave several rows.
        /// </summary>
        [HttpPost]
        public string Save_ClientDocs(int name)
        {

            ClientDocs p = new ClientDocs();
            p.customer_id = name;
            p.status = 1;
            p.idpre_bir = 1;
            p.date_added = DateTime.Now;
            p.added_by = User.Identity.Name;

            db.clientdocs.Add(p);
            db.SaveChanges();
            return "saveclientdocs";
        }

    }
}
