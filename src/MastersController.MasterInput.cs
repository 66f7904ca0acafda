/*
 * Maintains the lookup tables behind a master-data screen: developers, projects, BIR, RD and
 * assessor locations, financings, project documents and clients. MasterInput loads each table's
 * active rows into ViewBag for the view. The POST actions add, rename or retire one row and answer
 * with a short string, either a fixed token on success or a sentence when the request is refused.
 * All tables share one status convention: new rows get 1, deletes set 2 and stamp who and when
 * instead of removing the row, and only status 1 rows are listed. Deleting a project, location or
 * financing first counts Account rows holding the same name text, and refuses while any exist.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AlneRio.Models;

namespace AlneRio.Controllers
{
      public partial class MastersController : Controller
      {
            /// <summary>
            /// Each ViewBag entry holds a filtered query, not a list, so Entity Framework runs it
            /// when the view enumerates it. The keys don't follow the table names: CISS carries
            /// developers and Account carries clients, so the view must read them under these keys.
            /// </summary>
            public ActionResult MasterInput()
            {
                  ViewBag.CISS = db.developers.Where(ab => ab.status == 1);
                  ViewBag.Account = db.client.Where(a => a.status == 1);
                  ViewBag.PRO = db.project.Where(ab => ab.status == 1);
                  ViewBag.LOC = db.location.Where(ab => ab.status == 1);
                  ViewBag.Finan = db.financings.Where(ab => ab.status == 1);
                  ViewBag.RDlocation = db.rdlocation.Where(ab => ab.status == 1);
                  ViewBag.Assesslocation = db.asseslocation.Where(ab => ab.status == 1);
                  ViewBag.Document = db.projectdocs.Where(ab => ab.status == 1);
                  return View();
            }
            /// <summary>
            /// Adds a developer unless a row with the same name already exists. The count ignores
            /// status, so a name retired by DeleteDeveloper still blocks adding it again. Success
            /// and refusal differ only in the returned text, savedeveloper versus the sentence.
            /// </summary>
            [HttpPost]
            public String Save_Docs(string Dev)
            {
                  string save = "";
                  int check = db.developers.Where(a => a.developer == Dev).Count();
                  if (check > 0)
                  {
                        save = "This project was already exist.";
                  }
                  else
                  {
                        Docs dep = new Docs();
                        dep.developer = Dev;
                        dep.status = 1;
                        dep.create_by = User.Identity.Name;
                        dep.date_created = DateTime.Now;

                        db.developers.Add(dep);

                        // The token is set before SaveChanges; if saving throws, the exception
                        // leaves the action and no token is returned.
                        save = "savedeveloper";
                        db.SaveChanges();
                  }
                  return save;

            }
            /// <summary>
            /// Retires a developer by id with no Account reference check, unlike the project,
            /// location and financing deletes. The id must name an existing row, because Find
            /// returns null otherwise and the next line dereferences it.
            /// </summary>
            [HttpPost]
            public String DeleteDeveloper(int id)
            {

                  var dev = db.developers.Find(id);
                  dev.deletedate = DateTime.Now;
                  dev.deletedby = User.Identity.Name;
                  dev.status = 2;
                  // Marking the whole entity Modified makes EF6 write every mapped column in the
                  // UPDATE, not only the three just changed.
                  db.Entry(dev).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "deletedeveloper";
            }


            /// <summary>
            /// Uses the same all-status duplicate rule as Save_Docs, matched on the project code
            /// text. Unlike the location and financing saves, it fills the updated audit fields at
            /// creation too, so a new row shows its creator as last updater.
            /// </summary>
            [HttpPost]
            public String Save_Project(string Pro)
            {
                  string save = "";
                  int check = db.project.Where(a => a.project == Pro).Count();
                  if (check > 0)
                  {
                        save = "This project was already exist.";
                  }
                  else
                  {
                        Project pr = new Project();
                        pr.project = Pro;
                        pr.dateadded = DateTime.Now;
                        pr.added_by = User.Identity.Name;
                        pr.date_updated = DateTime.Now;
                        pr.updated_by = User.Identity.Name;
                        pr.status = 1;
                        db.project.Add(pr);
                        save = "save";

                        db.SaveChanges();
                  }
                  return save;

            }

            /// <summary>
            /// The guard uses the project name passed in, not the name stored on row id, so callers
            /// must send the matching pair. Example: id 7 holds P-01 and three Account rows name
            /// P-01; posting id 7 with P-01 returns the refusal and changes nothing, while posting
            /// id 7 with any other name retires it. Account rows count whatever their own status.
            /// </summary>
            [HttpPost]
            public String DeleteProject(int id, string project)
            {
                  String save = "";
                  int check = db.Account.Where(pr => pr.project == project).Count();

                  if (check > 0)
                  {
                        save = "Oops this project was already exist from other table.";
                  }
                  else
                  {
                        var pro = db.project.Find(id);
                        pro.deletedate = DateTime.Now;
                        pro.deletedby = User.Identity.Name;
                        pro.status = 2;
                        db.Entry(pro).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                        // Success returns here, so the save variable only carries the refusal
                        // text.
                        return "deleteprojects";
                  }
                  return save;

            }

            /// <summary>
            /// Adds a BIR location under the same all-status duplicate rule. Only the added audit
            /// fields are set; the updated ones are first filled by UpdateLocation.
            /// </summary>
            [HttpPost]
            public String Save_Location(string loc)
            {
                  string save = "";
                  int check = db.location.Where(a => a.location == loc).Count();
                  if (check > 0)
                  {
                        save = "This project was already exist.";
                  }
                  else
                  {
                        Location lo = new Location();
                        lo.location = loc;
                        lo.dateadded = DateTime.Now;
                        lo.added_by = User.Identity.Name;
                        lo.status = 1;

                        db.location.Add(lo);
                        save = "savelocation";

                        db.SaveChanges();
                  }
                  return save;

            }
            /// <summary>
            /// BIR location names are referenced through Account.location; the guard and the soft
            /// delete otherwise follow DeleteProject step for step.
            /// </summary>
            [HttpPost]
            public String DeleteBIRLocation(int id, string birlocation)
            {
                  String save = "";
                  int check = db.Account.Where(pr => pr.location == birlocation).Count();

                  if (check > 0)
                  {
                        save = "Oops this BIR Location was already exist from other table.";
                  }
                  else
                  {
                        var bir = db.location.Find(id);
                        bir.deletedate = DateTime.Now;
                        bir.deletedby = User.Identity.Name;
                        bir.status = 2;
                        db.Entry(bir).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                        return "deleteBIRLocation";
                  }
                  return save;

            }
            /// <summary>
            /// Adds an RD location; the duplicate test compares rd_location text across all
            /// statuses.
            /// </summary>
            [HttpPost]
            public String Save_RDlocation(string rdloc)
            {
                  string save = "";
                  int check = db.rdlocation.Where(a => a.rd_location == rdloc).Count();
                  if (check > 0)
                  {
                        save = "This project was already exist.";
                  }
                  else
                  {
                        RDLocation lo = new RDLocation();
                        lo.rd_location = rdloc;
                        lo.dateadded = DateTime.Now;
                        lo.added_by = User.Identity.Name;
                        lo.status = 1;

                        db.rdlocation.Add(lo);
                        save = "saverdlocation";

                        db.SaveChanges();
                  }
                  return save;

            }
            /// <summary>
            /// Guards on Account.rd_location using the caller's name, then retires row id as
            /// DeleteProject does.
            /// </summary>
            [HttpPost]
            public String DeleteRDLocation(int id, string rodlocation)
            {
                  String save = "";
                  int check = db.Account.Where(pr => pr.rd_location == rodlocation).Count();

                  if (check > 0)
                  {
                        save = "Oops this ROD Location was already exist from other table.";
                  }
                  else
                  {
                        var rd = db.rdlocation.Find(id);
                        rd.deletedate = DateTime.Now;
                        rd.deletedby = User.Identity.Name;
                        rd.status = 2;
                        db.Entry(rd).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                        return "deleteRDLocation";
                  }
                  return save;

            }
            /// <summary>
            /// Adds an assessor location; duplicates are matched on assessor_location across all
            /// statuses.
            /// </summary>
            [HttpPost]
            public String Save_Assesslocation(string Ass)
            {
                  string save = "";
                  int check = db.asseslocation.Where(a => a.assessor_location == Ass).Count();

                  if (check > 0)
                  {
                        save = "This project was already exist.";
                  }
                  else
                  {
                        AssessorLocation lo = new AssessorLocation();
                        lo.assessor_location = Ass;
                        lo.dateadded = DateTime.Now;
                        lo.added_by = User.Identity.Name;
                        lo.status = 1;

                        db.asseslocation.Add(lo);
                        save = "saveasselocation";

                        db.SaveChanges();
                  }
                  return save;
            }
            /// <summary>
            /// Assessor locations are referenced through Account.ass_location; an unreferenced name
            /// lets row id be retired.
            /// </summary>
            [HttpPost]
            public String DeleteAssessorLocation(int id, string assesslocation)
            {
                  String save = "";
                  int check = db.Account.Where(pr => pr.ass_location == assesslocation).Count();

                  if (check > 0)
                  {
                        save = "Oops this Assessor Location was already exist from other table.";
                  }
                  else
                  {
                        var as1 = db.asseslocation.Find(id);
                        as1.deletedate = DateTime.Now;
                        as1.deletedby = User.Identity.Name;
                        as1.status = 2;
                        db.Entry(as1).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                        return "deleteassessorlocation";
                  }
                  return save;

            }
            /// <summary>
            /// Inserts a project and document pair with no duplicate check, so posting the same
            /// pair twice gives two active rows and MasterInput lists both. The project value is
            /// stored as plain text and not looked up in the project table.
            /// </summary>
            [HttpPost]
            public String Save_DocumentsLocation(string project, String docs)
            {
                  ProjectDocs pri = new ProjectDocs();
                  pri.project = project;
                  pri.documents = docs;
                  pri.dateadded = DateTime.Now;
                  pri.added_by = User.Identity.Name;
                  pri.status = 1;
                  db.projectdocs.Add(pri);

                  db.SaveChanges();
                  return "savedocuments";
            }
            /// <summary>
            /// Retires a document row by id with no reference check; the id must exist, since Find
            /// returns null otherwise.
            /// </summary>
            [HttpPost]
            public String DeleteDocumentsLocation(int id)
            {
                  var doc = db.projectdocs.Find(id);
                  doc.deletedate = DateTime.Now;
                  doc.deletedby = User.Identity.Name;
                  doc.status = 2;
                  db.Entry(doc).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();

                  return "deletedocumentslocation";
            }
            /// <summary>
            /// Overwrites both texts on row id and leaves status alone, so a retired row can be
            /// edited and stays hidden. This table stamps dateupdate rather than date_updated.
            /// </summary>
            [HttpPost]
            public String UpdateDocumentsLocation(int id, string pro, string docu)
            {
                  var doc = db.projectdocs.Find(id);
                  doc.project = pro;
                  doc.documents = docu;
                  doc.dateupdate = DateTime.Now;
                  doc.updated_by = User.Identity.Name;
                  db.Entry(doc).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updateddoclocation";
            }

            /// <summary>
            /// Adds a financing option under the same all-status duplicate rule as the other saves.
            /// </summary>
            [HttpPost]
            public String Save_Financing(string fin)
            {
                  string save = "";
                  int check = db.financings.Where(a => a.financing == fin).Count();
                  if (check > 0)
                  {
                        save = "This project was already exist.";
                  }
                  else
                  {
                        Financing fi = new Financing();
                        fi.financing = fin;
                        fi.dateadded = DateTime.Now;
                        fi.added_by = User.Identity.Name;
                        fi.status = 1;

                        db.financings.Add(fi);
                        save = "savefinancing";

                        db.SaveChanges();
                  }
                  return save;
            }
            /// <summary>
            /// Guards on Account.financing with the caller's text before retiring row id.
            /// </summary>
            [HttpPost]
            public String DeleteFinancing(int id, string financing)
            {
                  String save = "";
                  int check = db.Account.Where(pr => pr.financing == financing).Count();

                  if (check > 0)
                  {
                        save = "Oops this financing was already exist from other table.";
                  }
                  else
                  {
                        var financ = db.financings.Find(id);
                        financ.deletedate = DateTime.Now;
                        financ.deletedby = User.Identity.Name;
                        financ.status = 2;
                        db.Entry(financ).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                        return "deleteFinancing";
                  }
                  return save;
            }
            /// <summary>
            /// The duplicate test looks only at first and last name; middle name and unit are
            /// ignored. Example: with Ana B. Cruz stored for unit 3, posting Ana D. Cruz for unit 5
            /// is refused. Retired clients still count.
            /// </summary>
            [HttpPost]
            public string Save_Client(string First, string Middle, string Last, string Unit)
            {
                  string save = "";
                  int check = db.client.Where(a => a.firstname == First && a.lastname == Last).Count();
                  if (check > 0)
                  {
                        save = "This Client was already exist.";
                  }
                  else
                  {

                        Client cln = new Client();
                        cln.firstname = First;
                        cln.middlename = Middle;
                        cln.lastname = Last;
                        cln.unit_no = Unit;
                        cln.dateadded = DateTime.Now;
                        cln.added_by = User.Identity.Name;
                        cln.status = 1;

                        db.client.Add(cln);
                        save = "saveclient_name";

                        db.SaveChanges();
                  }
                  return save;
            }
            /// <summary>
            /// Renames row id without a duplicate check, so two locations can end up with the same
            /// name. Account rows keep the old name as text, so afterwards DeleteBIRLocation given
            /// the new name finds no references.
            /// </summary>
            [HttpPost]
            public String UpdateLocation(int id, string bir)
            {
                  var up = db.location.Find(id);
                  up.location = bir;
                  up.date_updated = DateTime.Now;
                  up.updated_by = User.Identity.Name;
                  db.Entry(up).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updatedlocation";
            }
            /// <summary>
            /// Same rename rule as UpdateLocation: no duplicate check, and Account.rd_location
            /// keeps the old text.
            /// </summary>
            [HttpPost]
            public String UpdateRDLocation(int id, string rd)
            {
                  var up = db.rdlocation.Find(id);
                  up.rd_location = rd;
                  up.date_updated = DateTime.Now;
                  up.updated_by = User.Identity.Name;
                  db.Entry(up).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updatedRDlocation";
            }
            /// <summary>
            /// Renames an assessor location; Account.ass_location values still hold the previous
            /// name afterwards.
            /// </summary>
            [HttpPost]
            public String UpdateAssessLocation(int id, string ass)
            {
                  var up = db.asseslocation.Find(id);
                  up.assessor_location = ass;
                  up.date_updated = DateTime.Now;
                  up.updated_by = User.Identity.Name;
                  db.Entry(up).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updatedAsslocation";
            }
            /// <summary>
            /// Renames a financing; Account.financing keeps the old text, and the new name may
            /// duplicate an existing one.
            /// </summary>
            [HttpPost]
            public String Updatefinancing(int id, string fin)
            {
                  var up = db.financings.Find(id);
                  up.financing = fin;
                  up.date_updated = DateTime.Now;
                  up.updated_by = User.Identity.Name;
                  db.Entry(up).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updatedfinancing";
            }
            /// <summary>
            /// Renames a developer by id. Its status is not checked, so a retired developer can be
            /// renamed too.
            /// </summary>
            [HttpPost]
            public String UpdateDocs(int id, string developer)
            {
                  var up = db.developers.Find(id);
                  up.developer = developer;
                  up.date_updated = DateTime.Now;
                  up.updated_by = User.Identity.Name;
                  db.Entry(up).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updated";
            }
            /// <summary>
            /// Replaces all four client fields without the first and last name duplicate test
            /// Save_Client applies, and stamps dateupdate.
            /// </summary>
            [HttpPost]
            public String UpdateClient( int id, string first, string middle, string last, string Unitno)
            {
                  var up = db.client.Find(id);
                  up.firstname = first;
                  up.middlename = middle;
                  up.lastname = last;
                  up.unit_no = Unitno;
                  up.dateupdate = DateTime.Now;
                  up.updated_by = User.Identity.Name;
                  db.Entry(up).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updatedclient";
            }
            /// <summary>
            /// Renames a project code in place. Account.project rows keep the old code, so
            /// DeleteProject, when given the new code, no longer sees them as references.
            /// </summary>
            [HttpPost]
            public string UpdateProjectCode(int id, string project)
            {
                  var up = db.project.Find(id);
                  up.project = project;
                  up.date_updated = DateTime.Now;
                  up.updated_by = User.Identity.Name;
                  db.Entry(up).State = System.Data.Entity.EntityState.Modified;
                  db.SaveChanges();
                  return "updatedproject";
            }

      }
}
