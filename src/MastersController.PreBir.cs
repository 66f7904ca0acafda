/*
 * Handles the posts from the masters screens. Most actions bind form values, create or load one
 * entity through the shared db context, then save it with SaveChanges. UploadFile writes a PDF
 * into the Documents folder, records its virtual path, and redirects. The other actions return a
 * short fixed string the caller can match on, or "Error" where a catch is present. The PreBIR
 * saves and updates parse dates. The export, remarks and location actions copy form text straight
 * into columns. The aging actions store each date with its month name and year as text, and
 * project later milestones as fixed day offsets from the notice date.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using AlneRio.Models;


namespace AlneRio.Controllers
{
    public partial class MastersController : Controller
    {

        #region Save to DB and Upload File 

        /// <summary>
        /// Every branch ends in a redirect to the same relative DocumentStatus path. The two error
        /// branches set TempData["Message"], which survives that redirect so the next request can
        /// show it.
        /// </summary>
        [HttpPost]
        public ActionResult UploadFile(HttpPostedFileBase file, string documentname, string accountname, string project, string Unit, string commentFile, string Gencode, string DocumentFileName)
        {

            // Stays empty unless the PDF branch runs; only that branch uses it.
            string fileName = "";
            if (file != null)
            {
                // This is an exact, case-sensitive comparison with the MIME type reported for the
                // upload. Any other value, including a differently cased one, goes to the error
                // branch.
                if (file.ContentType == "application/pdf")
                {

                    string file_ext = ".pdf";

                    // The name is the sanitized account name, a space, then a 12-hour timestamp to the
                    // millisecond with AM/PM, e.g. "Cruz, Ana 05032024_023015123PM.pdf". Two uploads for
                    // the same account within the same millisecond get the same name.
                    fileName = ToFileNamePart(accountname) + ' ' + DateTime.Now.ToString("ddMMyyyy_hhmmssffftt") + file_ext;
                    // MapPath turns the site-relative folder into a physical directory on the
                    // server. The row below stores the virtual "/Documents/..." form, not the
                    // physical path.
                    file.SaveAs(Server.MapPath("/Documents/") + fileName);
                    // Uploaded files get filestatus 2. Save_Document records a path without a file
                    // and uses filestatus 1. Both start at status 1. addedby comes from the
                    // signed-in identity's name.
                    Document model = new Document
                    {
                        doc_path = "/Documents/" + fileName,
                        accountname = accountname,
                        generatedcode = Gencode,
                        document_file_name = DocumentFileName,
                        documentname = documentname,
                        project = project,
                        unitno = Unit,
                        status = 1,
                        remarks = commentFile,
                        addedby = User.Identity.Name,
                        file_extension = file_ext,
                        filestatus = 2,
                        dateadded = System.DateTime.Now,
                    };
                    // The file is already on disk before this row is added. If SaveChanges throws
                    // here, the file stays in the folder with no document row pointing to it.
                    db.documents.Add(model);
                    db.SaveChanges();
                    return Redirect("../Masters/DocumentStatus");
                }
                else
                {
                    TempData["Message"] = "ERROR: file must pdf";
                    return Redirect("../Masters/DocumentStatus");
                }

            }
            else
            {


                TempData["Message"] = "ERROR: file must be uploaded";
                return Redirect("../Masters/DocumentStatus");
            }
        }

        /// <summary>
        /// Keeps the length of the input and swaps each character that Path.GetInvalidFileNameChars
        /// lists for an underscore. For example, "Cruz/Ana" becomes "Cruz_Ana". Null becomes an
        /// empty string, and then the uploaded name starts with the space before the timestamp.
        /// </summary>
        private static string ToFileNamePart(string value)
        {
            char[] chars = (value ?? "").ToCharArray();
            char[] invalid = Path.GetInvalidFileNameChars();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            return new string(chars);
        }

        #endregion

        #region UPDATE
        /// <summary>
        /// Stores one more than the posted status, so a posted 2 is saved as 3. Any exception,
        /// including the one thrown when Find returns no row for the id, is swallowed and reported
        /// as "Error".
        /// </summary>
        [HttpPost]
        public string UpdateClientSatatus(int id, int status)
        {
            try
            {
                ClientInfoStatus model = db.Account.Find(id);
                model.status = status + 1;
                // Setting Modified makes Entity Framework write every mapped column of the row,
                // not just status.
                db.Entry(model).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();

                return "updateclientsatatus";
            }
            catch
            {
                return "Error";
            }

        }
        #endregion

        #region Save to DBte Save Document and File 
        /// <summary>
        /// Records a document row from a path the caller already has; no file is received or
        /// written here. Fields are stored as posted, nulls included.
        /// </summary>
        [HttpPost]
        public string Save_Document(
            string account,
            string doc,
            string pro,
            string unit,
            string docpath,
            string commet

            )
        {

            Document module = new Document();
            module.accountname = account;
            module.documentname = doc;
            module.project = pro;
            module.unitno = unit;
            module.doc_path = docpath;
            module.remarks = commet;
            module.filestatus = 1;
            module.status = 1;
            module.dateadded = System.DateTime.Now;
            module.addedby = User.Identity.Name;
            db.documents.Add(module);
            db.SaveChanges();
            return "savedocuments";
        }
        #endregion

        #region Save to DBte PreBir Block 1

        /// <summary>
        /// Creates a new PreBIR row. Each non-empty date string is parsed; the text fields are
        /// copied as given. The Fullpay value is parsed into unit_no.
        /// </summary>
        [HttpPost]
        public string Save_DocumentStatus(
            string name,
            string genecode,
            string Block,
            string Fullpay,
            string Tcp,
            string Title,
            string Titlehide,
            string TitlehideONE,
            string TitlehideTWO,
            string TitlehideTREE,
            string TitlehideFOUR,
            string TaxDec,
            string TaxDechide,
            string TaxDechideONE,
            string TaxDechideTWO,
            string TaxDechideTREE,
            string TaxDechideFOUR,
            string DOAS,
            string Dst,
            string Notarized,
            string Transfer,
            string Ewt,
            string Cts,
            string Receipt,
            string Rem
            )
        {

            PreBIR model = new PreBIR();

            // An empty or omitted (null) date leaves the date unset. Text that does not parse throws
            // FormatException, and then nothing is saved.
            if (!string.IsNullOrEmpty(Fullpay))
            {
                model.unit_no = Convert.ToDateTime(Fullpay);
            }
            if (!string.IsNullOrEmpty(DOAS))
            {
                model.doas = Convert.ToDateTime(DOAS);
            }
            if (!string.IsNullOrEmpty(Dst))
            {
                model.dst = Convert.ToDateTime(Dst);
            }
            if (!string.IsNullOrEmpty(Notarized))
            {
                model.notarized_doas = Convert.ToDateTime(Notarized);
            }
            if (!string.IsNullOrEmpty(Transfer))
            {
                model.transfer_tax = Convert.ToDateTime(Transfer);
            }
            if (!string.IsNullOrEmpty(Ewt))
            {
                model.ewt = Convert.ToDateTime(Ewt);
            }
            if (!string.IsNullOrEmpty(Cts))
            {
                model.cts = Convert.ToDateTime(Cts);
            }
            if (!string.IsNullOrEmpty(Receipt))
            {
                model.receipts = Convert.ToDateTime(Receipt);
            }
            // The text fields are copied without checks, so an omitted form field is stored as
            // null.
            model.name = name;
            model.generatedcode = genecode;
            model.block= Block;
            model.tcp = Tcp;
            model.title_no = Title;
            model.title_no_hide = Titlehide;
            model.title_no_hide_one = TitlehideONE;
            model.title_no_hide_two = TitlehideTWO;
            model.title_no_hide_tree = TitlehideTREE;
            model.title_no_hide_four = TitlehideFOUR;
            model.tax_dec_no = TaxDec;
            model.tax_dec_no_hide = TaxDechide;
            model.tax_dec_no_hide_one = TaxDechideONE;
            model.tax_dec_no_hide_two = TaxDechideTWO;
            model.tax_dec_no_hide_tree = TaxDechideTREE;
            model.tax_dec_no_hide_four = TaxDechideFOUR;
            model.remarks = Rem;
            // New rows start at status 1 with dateadded and added_by. The update actions instead
            // set date_updated and updated_by.
            model.status = 1;
            model.dateadded = System.DateTime.Now;
            model.added_by = User.Identity.Name;
            db.Prebir.Add(model);
            db.SaveChanges();
            return "save";
        }
        #endregion

        #region Save to DBte PreBir Block 1

        /// <summary>
        /// Same as Save_DocumentStatus except that there is no Fullpay parameter, so unit_no is
        /// left unset. It returns "saveone" so the caller can tell the two apart.
        /// </summary>
        [HttpPost]
        public string Save_DocumentStatusone(
            string name,
            string genecode,
            string Block,
            string Tcp,
            string Title,
            string Titlehide,
            string TitlehideONE,
            string TitlehideTWO,
            string TitlehideTREE,
            string TitlehideFOUR,
            string TaxDec,
            string TaxDechide,
            string TaxDechideONE,
            string TaxDechideTWO,
            string TaxDechideTREE,
            string TaxDechideFOUR,
            string DOAS,
            string Dst,
            string Notarized,
            string Transfer,
            string Ewt,
            string Cts,
            string Receipt,
            string Rem
             )
        {

            PreBIR model = new PreBIR();

            // Same rule as the save above: empty or missing dates stay unset, and unparseable text
            // throws before anything is added.
            if (!string.IsNullOrEmpty(DOAS))
            {
                model.doas = Convert.ToDateTime(DOAS);
            }
            if (!string.IsNullOrEmpty(Dst))
            {
                model.dst = Convert.ToDateTime(Dst);
            }
            if (!string.IsNullOrEmpty(Notarized))
            {
                model.notarized_doas = Convert.ToDateTime(Notarized);
            }
            if (!string.IsNullOrEmpty(Transfer))
            {
                model.transfer_tax = Convert.ToDateTime(Transfer);
            }
            if (!string.IsNullOrEmpty(Ewt))
            {
                model.ewt = Convert.ToDateTime(Ewt);
            }
            if (!string.IsNullOrEmpty(Cts))
            {
                model.cts = Convert.ToDateTime(Cts);
            }
            if (!string.IsNullOrEmpty(Receipt))
            {
                model.receipts = Convert.ToDateTime(Receipt);
            }

            model.name = name;
            model.generatedcode = genecode;
            model.block = Block;
            model.tcp = Tcp;
            model.title_no = Title;        
            model.title_no_hide = Titlehide;
            model.title_no_hide_one = TitlehideONE;
            model.title_no_hide_two = TitlehideTWO;
            model.title_no_hide_tree = TitlehideTREE;
            model.title_no_hide_four = TitlehideFOUR;
            model.tax_dec_no = TaxDec;
            model.tax_dec_no_hide = TaxDechide;
            model.tax_dec_no_hide_one = TaxDechideONE;
            model.tax_dec_no_hide_two = TaxDechideTWO;
            model.tax_dec_no_hide_tree = TaxDechideTREE;
            model.tax_dec_no_hide_four = TaxDechideFOUR;
            model.remarks = Rem;
            model.status = 1;
            model.dateadded = System.DateTime.Now;
            model.added_by = User.Identity.Name;
            db.Prebir.Add(model);
            db.SaveChanges();
            return "saveone";
        }
        #endregion

        #region Save to DBte ExportExcel
        /// <summary>
        /// Adds a new ExportExcel row at status 1 from the client's code, name, unit, project and
        /// financing. It returns the same text as ExportPreBir, so a caller cannot tell the two
        /// apart by the reply.
        /// </summary>
        [HttpPost]
        public string Export(
           string genecode,
           string name,
           string UnitNo,
           string Project,
           string Financing,
           string fullpay
            )
        {
            ExportExcel module = new ExportExcel();
            module.generatedcode = genecode;
            module.customername = name;
            module.unitno = UnitNo;
            module.project = Project;
            module.financing = Financing;
            // An empty or omitted fullpay leaves the date unset. A badly formatted string throws,
            // so no row is added.
            module.notice_of_fullpayment_date = string.IsNullOrEmpty(fullpay) ? (DateTime?)null : Convert.ToDateTime(fullpay);
            module.status = 1;

            db.exportExcels.Add(module);
            db.SaveChanges();


            return "ExportSavePreBir";
        }
        #endregion

        #region Save to DBte PreBir  
        [HttpPost]
        public string ExportPreBir(int id, string fullpaydate, string TCP, string Title, string TaxDec, string DOAS, string Dst, string Notarized, string Transfer, string Ewt, string Cts, string Receipt, string Rem, string PrebirDocs)
        {

            // Loads an existing export row and overwrites its PreBIR columns.
            ExportExcel model = db.exportExcels.Find(id);

            // Unlike the PreBIR saves, these date values are stored as the posted strings, with no
            // parsing. Any text is accepted, and an omitted field is stored as null.
            model.fullpamentdate = fullpaydate;
            model.tcp = TCP;
            model.titleno = Title;
            model.taxdecno = TaxDec;
            model.doasdate = DOAS;
            model.dstrequestdate = Dst;
            model.notarizeddoasdate = Notarized;
            model.transfertaxrequdate = Transfer;
            model.ewtdate = Ewt;
            model.ctsdate = Cts;
            model.datereceiptreceived = Receipt;
            model.remarks1 = Rem;
            model.documentstatus = PrebirDocs;
            // Sets status back to 1 on every call. UpdateExportPreBir writes the same columns but
            // leaves status and the full-payment date alone.
            model.status = 1;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return "ExportSavePreBir";
        }

        #endregion

        #region Update to PreBlock 1

        /// <summary>
        /// Edits an existing PreBIR row. The name and generated code set at creation are not
        /// parameters here, so they keep their stored values.
        /// </summary>
        [HttpPost]
        public string Update_PreBIR(
            int id,
           string Block,
            string Fullpay,
            string Tcp,
            string Title,
            string Titlehide,
            string TitlehideONE,
            string TitlehideTWO,
            string TitlehideTREE,
            string TitlehideFOUR,
            string TaxDec,
            string TaxDechide,
            string TaxDechideONE,
            string TaxDechideTWO,
            string TaxDechideTREE,
            string TaxDechideFOUR,
            string DOAS,
            string Dst,
            string Notarized,
            string Transfer,
            string Ewt,
            string Cts,
            string Receipt,
            string Rem
             )
        {

            PreBIR model = db.Prebir.Find(id);

            // In this update, an empty or omitted date keeps the stored date. All text fields below
            // are overwritten unconditionally, so omitting one clears it.
            if (!string.IsNullOrEmpty(Fullpay))
            {
                model.unit_no = Convert.ToDateTime(Fullpay);
            }
            if (!string.IsNullOrEmpty(DOAS))
            {
                model.doas = Convert.ToDateTime(DOAS);
            }
            if (!string.IsNullOrEmpty(Dst))
            {
                model.dst = Convert.ToDateTime(Dst);
            }
            if (!string.IsNullOrEmpty(Notarized))
            {
                model.notarized_doas = Convert.ToDateTime(Notarized);
            }
            if (!string.IsNullOrEmpty(Transfer))
            {
                model.transfer_tax = Convert.ToDateTime(Transfer);
            }
            if (!string.IsNullOrEmpty(Ewt))
            {
                model.ewt = Convert.ToDateTime(Ewt);
            }
            if (!string.IsNullOrEmpty(Cts))
            {
                model.cts = Convert.ToDateTime(Cts);
            }
            if (!string.IsNullOrEmpty(Receipt))
            {
                model.receipts = Convert.ToDateTime(Receipt);
            }
            // Unlike the dates above, these assignments are unconditional.
            model.block = Block;
            model.tcp = Tcp;
            model.title_no = Title;
            model.title_no_hide = Titlehide;
            model.title_no_hide_one = TitlehideONE;
            model.title_no_hide_two = TitlehideTWO;
            model.title_no_hide_tree = TitlehideTREE;
            model.title_no_hide_four = TitlehideFOUR;
            model.tax_dec_no = TaxDec;
            model.tax_dec_no_hide = TaxDechide;
            model.tax_dec_no_hide_one = TaxDechideONE;
            model.tax_dec_no_hide_two = TaxDechideTWO;
            model.tax_dec_no_hide_tree = TaxDechideTREE;
            model.tax_dec_no_hide_four = TaxDechideFOUR;
            model.remarks = Rem;
            // Only the update audit columns are set here. dateadded and added_by keep the values
            // from creation.
            model.date_updated = System.DateTime.Now;
            model.updated_by = User.Identity.Name;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return "updatedprebir";
        }
        #endregion

        #region Update to PreBlock 1

        [HttpPost]
        public string Update_PreBIRone(
           int id,
          string Block,
           string Tcp,
           string Title,
           string Titlehide,
           string TitlehideONE,
           string TitlehideTWO,
           string TitlehideTREE,
           string TitlehideFOUR,
           string TaxDec,
           string TaxDechide,
           string TaxDechideONE,
           string TaxDechideTWO,
           string TaxDechideTREE,
           string TaxDechideFOUR,
           string DOAS,
           string Dst,
           string Notarized,
           string Transfer,
           string Ewt,
           string Cts,
           string Receipt,
           string Rem
            )
        {

            PreBIR model = db.Prebir.Find(id);

            if (!string.IsNullOrEmpty(DOAS))
            {
                model.doas = Convert.ToDateTime(DOAS);
            }
            if (!string.IsNullOrEmpty(Dst))
            {
                model.dst = Convert.ToDateTime(Dst);
            }
            if (!string.IsNullOrEmpty(Notarized))
            {
                model.notarized_doas = Convert.ToDateTime(Notarized);
            }
            if (!string.IsNullOrEmpty(Transfer))
            {
                model.transfer_tax = Convert.ToDateTime(Transfer);
            }
            if (!string.IsNullOrEmpty(Ewt))
            {
                model.ewt = Convert.ToDateTime(Ewt);
            }
            if (!string.IsNullOrEmpty(Cts))
            {
                model.cts = Convert.ToDateTime(Cts);
            }
            if (!string.IsNullOrEmpty(Receipt))
            {
                model.receipts = Convert.ToDateTime(Receipt);
            }
            model.block = Block;
            model.tcp = Tcp;
            model.title_no = Title;
            model.title_no_hide = Titlehide;
            model.title_no_hide_one = TitlehideONE;
            model.title_no_hide_two = TitlehideTWO;
            model.title_no_hide_tree = TitlehideTREE;
            model.title_no_hide_four = TitlehideFOUR;
            model.tax_dec_no = TaxDec;
            model.tax_dec_no_hide = TaxDechide;
            model.tax_dec_no_hide_one = TaxDechideONE;
            model.tax_dec_no_hide_two = TaxDechideTWO;
            model.tax_dec_no_hide_tree = TaxDechideTREE;
            model.tax_dec_no_hide_four = TaxDechideFOUR;
            model.remarks = Rem;
            model.date_updated = System.DateTime.Now;
            model.updated_by = User.Identity.Name;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return "updatedprebirone";
        }
        #endregion

        #region Update to DBte PreBir
        /// <summary>
        /// Same column copy as ExportPreBir minus the full-payment date. It leaves status as stored
        /// and returns the same text as SaveStatusExportBIR.
        /// </summary>
        [HttpPost]
        public string UpdateExportPreBir(int id, string TCP, string Title, string TaxDec, string DOAS, string Dst, string Notarized, string Transfer, string Ewt, string Cts, string Receipt, string Rem, string PrebirDocs)
        {

            ExportExcel model = db.exportExcels.Find(id);

            model.tcp = TCP;
            model.titleno = Title;
            model.taxdecno = TaxDec;
            model.doasdate = DOAS;
            model.dstrequestdate = Dst;
            model.notarizeddoasdate = Notarized;
            model.transfertaxrequdate = Transfer;
            model.ewtdate = Ewt;
            model.ctsdate = Cts;
            model.datereceiptreceived = Receipt;
            model.remarks1 = Rem;
            model.documentstatus = PrebirDocs;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return "updatedexportprebir";
        }
        #endregion

        #region Update to AccountClients

        /// <summary>
        /// Notice is a non-nullable DateTime, so the request must carry a value that binds to a
        /// date. Every listed column is overwritten, including with null for omitted text fields.
        /// </summary>
        [HttpPost]
        public string UpdateAccountClient(int id, string Project, string CompanyName, string BirLoc, string RdLoc, string AssLoc, string Fin, DateTime Notice)
        {
            ClientInfoStatus model = db.Account.Find(id);

            model.project = Project;
            model.company_name = CompanyName;
            model.location = BirLoc;
            model.rd_location = RdLoc;
            model.ass_location = AssLoc;
            model.financing = Fin;
            model.notice_of_fullpayment_date = Notice;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return "updatedClientaccount";
        }
        #endregion

        #region Update BIR Location

        /// <summary>
        /// When no BIR row has this id, nothing is saved and this success text is returned rather
        /// than "updatedClientaccountbir". Callers matching on the normal reply see a different
        /// string.
        /// </summary>
        [HttpPost]
        public string UpdateAccountClientBIR(int id, string BirLoc, string RdLoc, string AssLoc)
        {
            BIR model = db.bir.Find(id);

            if (model == null)
            {
                return "Success: Update Successfully!.";
            }

            // A null BirLoc keeps the stored BIR location. RdLoc and AssLoc are written even when
            // null, which clears them.
            if (BirLoc != null)
            {
                model.bir_location = BirLoc;
            }

            model.rod_location = RdLoc;
            model.assessor_location = AssLoc;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return "updatedClientaccountbir";
        }
        #endregion

        #region Update ROD Location

        /// <summary>
        /// Writes all three location columns of the ROD row as posted; a null value clears its
        /// column.
        /// </summary>
        [HttpPost]
        public string UpdateAccountClientROD(int id, string BirLoc, string RdLoc, string AssLoc)
        {
            ROD model = db.rods.Find(id);

            model.bir_location = BirLoc;
            model.rod_location = RdLoc;
            model.assessor_location = AssLoc;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return "updatedClientaccountrod";
        }
        #endregion

        #region Update ASS Location

        /// <summary>
        /// Same three-column overwrite as the ROD action, applied to the assessor row.
        /// </summary>
        [HttpPost]
        public string UpdateAccountClientASS(int id, string BirLoc, string RdLoc, string AssLoc)
        {
            Assessor model = db.assessors.Find(id);

            model.bir_location = BirLoc;
            model.rod_location = RdLoc;
            model.assessor_location = AssLoc;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return "updatedClientaccountass";
        }
        #endregion

        #region Update Export Excel Status BIR
        /// <summary>
        /// Changes only documentstatus on the export row. Modified still writes the whole row back
        /// with its loaded values.
        /// </summary>
        [HttpPost]
        public string SaveStatusExportBIR(int id, string BirDocs)
        {

            ExportExcel model = db.exportExcels.Find(id);

            model.documentstatus = BirDocs;
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();


            return "updatedexportprebir";
        }

        #endregion

        #region Update Status Reports

        /// <summary>
        /// The {0} placeholder is sent to the database as a command parameter rather than joined
        /// into the SQL text. A null code becomes an empty string, so only rows with an empty
        /// generatedcode would match.
        /// </summary>
        [HttpPost]
        public string UpdateAgingStatusReport(string Generated)
        {
            try
            {
                // The command runs immediately and sets status to 4 on every matching row, any
                // number of them. The SaveChanges that follows has no tracked changes from this
                // statement.
                db.Database.ExecuteSqlCommand("Update tbl_Aging_Report set status ='4' where generatedcode = {0}", Generated ?? "");

                db.SaveChanges();

                return "updatedclientapprove";
            }
            catch
            {
                return "Error";
            }
        }
        #endregion 

        #region Save to PrebirRemarks

        /// <summary>
        /// Adds one Remarks row at status 1. The date-like values are kept as the posted text, not
        /// parsed.
        /// </summary>
        [HttpPost]
        public string Save_PreBIRRemarks(
            string Remarks,
            string BlockPreBir,
            string genecode,
            string Titlereqprerod,
            string EpedNo,
            string DateSubPreAss,
            string ConvertTaxDec,
             string datesubmit
        )
        {

            Remarks module = new Remarks();
            module.remarks = Remarks;
            module.block_prebir = BlockPreBir;
            module.datesub_bir = datesubmit;
            module.titlerequestdate_prerod = Titlereqprerod;
            module.epedno_rod = EpedNo;
            module.datesub_preasses = DateSubPreAss;
            module.converttaxdec_ass = ConvertTaxDec;
            module.dateadded = System.DateTime.Now;
            module.added_by = User.Identity.Name;
            module.generatedcode = genecode;
            module.status = 1;
            db.remarks.Add(module);
            db.SaveChanges();
            return "saveremarksprebir";
        }
        #endregion 

        #region Save Prebir Aging Report
        /// <summary>
        /// Each date is stored both as a DateTime and as month-name and year text. The month name
        /// depends on the current culture: 15 March 2024 gives "March" and "2024" under English.
        /// The notice month and year come from MonNotice and YerNotice, not from Notice itself.
        /// </summary>
        [HttpPost]
        public string Save_PreBIRAgingReportHDMF( /* Aging Tracker Prebir for HDMF*/
            string name,
            string genecode,
            string unit,
            DateTime Fullpay,
            string finans,
            DateTime Notice,
            DateTime MonNotice,
            DateTime YerNotice
             )
        {

            AgingReport model = new AgingReport();
            model.account = name;
            model.generatedcode = genecode;
            model.unitno = unit;
            model.financing = finans;
            model.month_notice_of_fullpayment_date = string.Format("{0:MMMM}", MonNotice);
            model.year_notice_of_fullpayment_date = string.Format("{0:yyyy}", YerNotice);
            model.notice_of_fullpayment_date = Notice;
            model.monthsubpro = string.Format("{0:MMMM}", Fullpay);
            model.yearsubpro = string.Format("{0:yyyy}", Fullpay);
            model.fullpayment_date_prebir = Fullpay;
            model.status = 1;

            db.agingreports.Add(model);
            db.SaveChanges();
            return "saveagingprebir";
        }
        //Save Prebir Aging Report
        [HttpPost]
        public string Save_PreBIRAgingReportIHFBIR( /* Aging Tracker Prebir for BIR*/
            string name,
            string genecode,
            string unit,
            string finans,
            DateTime Notice,
            DateTime MonNotice,
            DateTime YerNotice

            )
        {

            // Creates an aging row and projects six milestones from Notice alone.
            AgingReport model = new AgingReport();
            model.account = name;
            model.generatedcode = genecode;
            model.unitno = unit;
            model.financing = finans;
            model.month_notice_of_fullpayment_date = string.Format("{0:MMMM}", MonNotice);
            model.year_notice_of_fullpayment_date = string.Format("{0:yyyy}", YerNotice);

            model.notice_of_fullpayment_date = Notice;

            // The offsets are 60, 90, 135, 195, 210 and 270 days. From 2024-01-01 they land on Mar
            // 1, Mar 31, May 15, Jul 14, Jul 29 and Sep 27, 2024. The month and year text come
            // from the projected date, so Notice 2024-12-01 plus 60 gives "January" and "2025".
            DateTime birSubmission = Notice.AddDays(60);
            model.yearsubmissiondateprojected30 = string.Format("{0:yyyy}", birSubmission);
            model.monthsubmissiondateprojected30 = string.Format("{0:MMMM}", birSubmission);
            model.submissiondateprojected30 = birSubmission;

            DateTime birRelease = Notice.AddDays(90);
            model.monthbirreaprojected90 = string.Format("{0:MMMM}", birRelease);
            model.yearbirbirreaprojected90 = string.Format("{0:yyyy}", birRelease);
            // After the first, each step adds the number at the end of its field names to the
            // previous offset: 90 = 60 + 30, 135 = 90 + 45, 195 = 135 + 60, 210 = 195 + 15, 270 =
            // 210 + 60.
            model.birrealeasedprojected90 = birRelease;

            DateTime preRodSubmission = Notice.AddDays(135);
            model.mo_prerodsubprojected45 = string.Format("{0:MMMM}", preRodSubmission);
            model.yr_prerodsubprojected45 = string.Format("{0:yyyy}", preRodSubmission);
            model.prerodsubprojected45 = preRodSubmission;

            DateTime rodSubmission = Notice.AddDays(195);
            model.mo_rodsubprojected60 = string.Format("{0:MMMM}", rodSubmission);
            model.yr_rodsubprojected60 = string.Format("{0:yyyy}", rodSubmission);
            model.rodsubprojected60 = rodSubmission;

            DateTime preAssessorSubmission = Notice.AddDays(210);
            model.mo_preasssubprojected15 = string.Format("{0:MMMM}", preAssessorSubmission);
            model.yr_preasssubprojected15 = string.Format("{0:yyyy}", preAssessorSubmission);
            model.preasssubprojected15 = preAssessorSubmission;

            DateTime assessorRelease = Notice.AddDays(270);
            model.mo_assrelprojected60 = string.Format("{0:MMMM}", assessorRelease);
            model.yr_assrelprojected60 = string.Format("{0:yyyy}", assessorRelease);
            model.assrelprojected60 = assessorRelease;

            model.status = 1;

            db.agingreports.Add(model);
            db.SaveChanges();
            return "saveagingprebir";
        }

        /// <summary>
        /// Sets the full-payment date on an existing aging row along with its month and year text.
        /// This matches what Save_PreBIRAgingReportHDMF stores at creation.
        /// </summary>
        [HttpPost]
        public string Save_PREBIRAgingReportFullpaymendate(
            int id,
            DateTime fullpayment
              )
        {

            AgingReport model = db.agingreports.Find(id);
            model.fullpayment_date_prebir = fullpayment;
            model.monthsubpro = string.Format("{0:MMMM}", fullpayment);
            model.yearsubpro = string.Format("{0:yyyy}", fullpayment);
            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return "saveagingprebir";
        }
        #endregion

        #region Update Aging

        /// <summary>
        /// Recomputes every projection from the new notice date using the same six offsets as
        /// Save_PreBIRAgingReportIHFBIR. Here the notice month and year text are taken from Notice
        /// itself. If the offsets change in one of these actions, change them in both, or rows
        /// created and rows updated will disagree.
        /// </summary>
        [HttpPost]
        public string UpdateNoticeofullpaymentdate(
            int id,
            DateTime Notice
              )
        {
            AgingReport model = db.agingreports.Find(id);

            model.month_notice_of_fullpayment_date = string.Format("{0:MMMM}", Notice);
            model.year_notice_of_fullpayment_date = string.Format("{0:yyyy}", Notice);
            model.notice_of_fullpayment_date = Notice;

            DateTime birSubmission = Notice.AddDays(60);
            model.yearsubmissiondateprojected30 = string.Format("{0:yyyy}", birSubmission);
            model.monthsubmissiondateprojected30 = string.Format("{0:MMMM}", birSubmission);
            model.submissiondateprojected30 = birSubmission;

            DateTime birRelease = Notice.AddDays(90);
            model.monthbirreaprojected90 = string.Format("{0:MMMM}", birRelease);
            model.yearbirbirreaprojected90 = string.Format("{0:yyyy}", birRelease);
            model.birrealeasedprojected90 = birRelease;

            DateTime preRodSubmission = Notice.AddDays(135);
            model.mo_prerodsubprojected45 = string.Format("{0:MMMM}", preRodSubmission);
            model.yr_prerodsubprojected45 = string.Format("{0:yyyy}", preRodSubmission);
            model.prerodsubprojected45 = preRodSubmission;

            DateTime rodSubmission = Notice.AddDays(195);
            model.mo_rodsubprojected60 = string.Format("{0:MMMM}", rodSubmission);
            model.yr_rodsubprojected60 = string.Format("{0:yyyy}", rodSubmission);
            model.rodsubprojected60 = rodSubmission;

            DateTime preAssessorSubmission = Notice.AddDays(210);
            model.mo_preasssubprojected15 = string.Format("{0:MMMM}", preAssessorSubmission);
            model.yr_preasssubprojected15 = string.Format("{0:yyyy}", preAssessorSubmission);
            model.preasssubprojected15 = preAssessorSubmission;

            DateTime assessorRelease = Notice.AddDays(270);
            model.mo_assrelprojected60 = string.Format("{0:MMMM}", assessorRelease);
            model.yr_assrelprojected60 = string.Format("{0:yyyy}", assessorRelease);
            model.assrelprojected60 = assessorRelease;

            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
        
            // This reply is the same text the BIR submission and release actions return.
            return "saveagingbir";
        }
        #endregion

        #region Save BIR AGING REPORT
        /// <summary>
        /// Records the actual BIR submission date on an aging row, next to the projected one, with
        /// its month and year text.
        /// </summary>
        [HttpPost]
        public string Save_BIRAgingReportHDMFSubmission( /* Aging Tracker for BIR */

            int id,
            DateTime Sub

           )
        {

            AgingReport model = db.agingreports.Find(id);
            model.submission_date_bir = Sub;
            model.monthsubactbir = string.Format("{0:MMMM}", Sub);
            model.yearsubactbir = string.Format("{0:yyyy}", Sub);

            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return "saveagingbir";
        }

        /// <summary>
        /// Records the actual BIR release date and its month and year text. It follows the same
        /// pattern as the submission action and leaves the other columns with their loaded values.
        /// </summary>
        [HttpPost]
        public string Save_BIRAgingReportHDMFReales( /* Aging Tracker for BIR */

            int id,
            DateTime Rel

           )
        {

            AgingReport model = db.agingreports.Find(id);
            model.released_date_bir = Rel;
            model.monthreabir = string.Format("{0:MMMM}", Rel);
            model.yearreabir = string.Format("{0:yyyy}", Rel);

            db.Entry(model).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return "saveagingbir";
        }

        #endregion

    }

}
