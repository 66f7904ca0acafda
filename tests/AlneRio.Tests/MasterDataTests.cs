/*
 * Covers the master lists: developers, projects, BIR, ROD and assessor locations, financing,
 * project documents and clients. Each is saved, refused with a fixed message when saved again
 * under the same name, renamed, and deleted by setting its status to 2 while the row stays. A
 * delete is refused with an "Oops" message while an account still holds the value, which is set up
 * by saving an account through AccountUsing. A reflection check also requires every data-changing
 * action to accept only POST.
 */
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using AlneRio.Controllers;
using AlneRio.Models;
using Newtonsoft.Json;
using Xunit;

namespace AlneRio.Tests
{
    public class MasterDataTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this context is per test; it is used to
        /// find ids, and values after an update are read through a new context because this one
        /// would return already-loaded entities unchanged.
        /// </summary>
        private readonly UsersContext db = new UsersContext();

        // An account that uses the given master values, as ClientInfo saves it.
        private static void AccountUsing(string project = "", string bir = "", string rod = "", string assessor = "", string financing = "", string name = "")
        {
            // The account name is the given prefix followed by Site.Unique's value, and the master
            // values go into the project, BIR, ROD, assessor and financing places of Save_Account.
            Assert.Equal("saveaccount", Site.Controller().Save_Account(name + Site.Unique("A"), Site.Unique("G"), project, "Co", bir, rod, assessor, financing, "2024-01-05", "U1"));
        }

        [Fact]
        public void DeveloperIsSavedOnceUpdatedAndDeleted()
        {
            string name = Site.Unique("D");
            // Save_Docs saves a developer, and its duplicate message is the same one the project
            // save gives.
            Assert.Equal("savedeveloper", Site.Controller().Save_Docs(name));
            Assert.Equal("This project was already exist.", Site.Controller().Save_Docs(name));
            var saved = db.developers.Single(d => d.developer == name);
            Assert.Equal("tester", saved.create_by);
            Assert.Equal("updated", Site.Controller().UpdateDocs(saved.id, name + "B"));
            // The delete leaves the row in place with status 2, keeping the name it was renamed
            // to.
            Assert.Equal("deletedeveloper", Site.Controller().DeleteDeveloper(saved.id));
            var stored = new UsersContext().developers.Find(saved.id);
            Assert.Equal(name + "B", stored.developer);
            Assert.Equal(2, stored.status);
        }

        [Fact]
        public void ProjectIsSavedOnceUpdatedAndDeletedOnlyWhenUnused()
        {
            string name = Site.Unique("P");
            Assert.Equal("save", Site.Controller().Save_Project(name));
            Assert.Equal("This project was already exist.", Site.Controller().Save_Project(name));
            var saved = db.project.Single(p => p.project == name);
            Assert.Equal("updatedproject", Site.Controller().UpdateProjectCode(saved.id, name + "B"));
            Assert.Equal(name + "B", new UsersContext().project.Find(saved.id).project);

            AccountUsing(project: name + "B");
            // The account holds the project's current name, so deleting it is refused and it keeps
            // status 1.
            Assert.Equal("Oops this project was already exist from other table.", Site.Controller().DeleteProject(saved.id, name + "B"));
            Assert.Equal("save", Site.Controller().Save_Project(name + "C"));
            int unused = db.project.Single(p => p.project == name + "C").id;
            // A project that no account uses is deleted, which sets its status to 2.
            Assert.Equal("deleteprojects", Site.Controller().DeleteProject(unused, name + "C"));
            Assert.Equal(1, new UsersContext().project.Find(saved.id).status);
            Assert.Equal(2, new UsersContext().project.Find(unused).status);
        }

        [Fact]
        public void LocationsAreSavedOnceUpdatedAndDeletedOnlyWhenUnused()
        {
            string bir = Site.Unique("B"), rod = Site.Unique("R"), assessor = Site.Unique("S");
            Assert.Equal("savelocation", Site.Controller().Save_Location(bir));
            Assert.Equal("This project was already exist.", Site.Controller().Save_Location(bir));
            Assert.Equal("saverdlocation", Site.Controller().Save_RDlocation(rod));
            Assert.Equal("This project was already exist.", Site.Controller().Save_RDlocation(rod));
            Assert.Equal("saveasselocation", Site.Controller().Save_Assesslocation(assessor));
            Assert.Equal("This project was already exist.", Site.Controller().Save_Assesslocation(assessor));
            int birId = db.location.Single(l => l.location == bir).id;
            int rodId = db.rdlocation.Single(l => l.rd_location == rod).id;
            int assessorId = db.asseslocation.Single(l => l.assessor_location == assessor).id;

            // One account holds all three locations, so each of the three deletes below is
            // refused.
            AccountUsing(bir: bir, rod: rod, assessor: assessor);
            Assert.Equal("Oops this BIR Location was already exist from other table.", Site.Controller().DeleteBIRLocation(birId, bir));
            Assert.Equal("Oops this ROD Location was already exist from other table.", Site.Controller().DeleteRDLocation(rodId, rod));
            Assert.Equal("Oops this Assessor Location was already exist from other table.", Site.Controller().DeleteAssessorLocation(assessorId, assessor));

            // Accounts keep the text they were saved with, so after a rename no account holds the
            // new name and the deletes that follow succeed.
            Assert.Equal("updatedlocation", Site.Controller().UpdateLocation(birId, bir + "X"));
            Assert.Equal("updatedRDlocation", Site.Controller().UpdateRDLocation(rodId, rod + "X"));
            Assert.Equal("updatedAsslocation", Site.Controller().UpdateAssessLocation(assessorId, assessor + "X"));
            Assert.Equal("deleteBIRLocation", Site.Controller().DeleteBIRLocation(birId, bir + "X"));
            Assert.Equal("deleteRDLocation", Site.Controller().DeleteRDLocation(rodId, rod + "X"));
            Assert.Equal("deleteassessorlocation", Site.Controller().DeleteAssessorLocation(assessorId, assessor + "X"));
            var fresh = new UsersContext();
            // The status is turned into a string so that name and status fit in one string array.
            Assert.Equal(new[] { bir + "X", "2" }, new[] { fresh.location.Find(birId).location, fresh.location.Find(birId).status.ToString() });
            Assert.Equal(new[] { rod + "X", "2" }, new[] { fresh.rdlocation.Find(rodId).rd_location, fresh.rdlocation.Find(rodId).status.ToString() });
            Assert.Equal(new[] { assessor + "X", "2" }, new[] { fresh.asseslocation.Find(assessorId).assessor_location, fresh.asseslocation.Find(assessorId).status.ToString() });
        }

        [Fact]
        public void FinancingIsSavedOnceUpdatedAndDeletedOnlyWhenUnused()
        {
            string name = Site.Unique("F");
            Assert.Equal("savefinancing", Site.Controller().Save_Financing(name));
            Assert.Equal("This project was already exist.", Site.Controller().Save_Financing(name));
            int id = db.financings.Single(f => f.financing == name).id;
            AccountUsing(financing: name);
            Assert.Equal("Oops this financing was already exist from other table.", Site.Controller().DeleteFinancing(id, name));
            // The same pattern as the locations: refused while the account holds the name, allowed
            // after renaming.
            Assert.Equal("updatedfinancing", Site.Controller().Updatefinancing(id, name + "X"));
            Assert.Equal("deleteFinancing", Site.Controller().DeleteFinancing(id, name + "X"));
            var stored = new UsersContext().financings.Find(id);
            Assert.Equal(name + "X", stored.financing);
            Assert.Equal(2, stored.status);
        }

        [Fact]
        public void ActionsThatChangeDataTakeOnlyPost()
        {
            // DeclaredOnly limits this to public instance methods written on MastersController
            // itself, and only those returning string are taken as data-changing actions.
            foreach (var action in typeof(MastersController).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m.ReturnType == typeof(string)))
            {
                // IsDefined is called with inherit false, and the method name is the failure
                // message, so a failing run names the action without [HttpPost].
                Assert.True(action.IsDefined(typeof(HttpPostAttribute), false), action.Name);
            }
        }

        [Fact]
        public void ProjectDocumentsAreListedAsJsonUntilDeleted()
        {
            string project = Site.Unique("P");
            Assert.Equal("savedocuments", Site.Controller().Save_DocumentsLocation(project, "Deed"));
            Assert.Equal("savedocuments", Site.Controller().Save_DocumentsLocation(project, "Tax"));
            int id = db.projectdocs.Single(d => d.project == project && d.documents == "Tax").id;
            // Renames the "Tax" entry to "Title" for the same project.
            Assert.Equal("updateddoclocation", Site.Controller().UpdateDocumentsLocation(id, project, "Title"));
            var json = (JsonResult)Site.Controller().Docs(project);
            Assert.Equal(JsonRequestBehavior.AllowGet, json.JsonRequestBehavior);
            // The JSON must list only the documents property of each active entry, in this exact
            // order.
            Assert.Equal("[{\"documents\":\"Deed\"},{\"documents\":\"Title\"}]", JsonConvert.SerializeObject(json.Data));
            Assert.Equal("deletedocumentslocation", Site.Controller().DeleteDocumentsLocation(id));
            Assert.Equal(2, new UsersContext().projectdocs.Find(id).status);
        }

        [Fact]
        public void ClientIsSavedOnceUpdatedAndDeletedOnlyWhenNoAccountHasTheName()
        {
            string last = Site.Unique("L");
            Assert.Equal("saveclient_name", Site.Controller().Save_Client("Ana", "M", last, "U1"));
            // A different middle name and unit does not make a client new; the same first and last
            // name is refused.
            Assert.Equal("This Client was already exist.", Site.Controller().Save_Client("Ana", "X", last, "U2"));
            int id = db.client.Single(c => c.lastname == last).id;
            Assert.Equal("updatedclient", Site.Controller().UpdateClient(id, "Ana", "N", last, "U3"));
            Assert.Equal("U3", new UsersContext().client.Find(id).unit_no);

            // An account named exactly as the client's last name blocks the client's delete.
            Assert.Equal("saveaccount", Site.Controller().Save_Account(last, Site.Unique("G"), "", "Co", "", "", "", "", "2024-01-05", "U1"));
            Assert.Equal("Oops this account was already exist from other table.", Site.Controller().GetNameFromMasterInput(id, last));
            string other = Site.Unique("L");
            Assert.Equal("saveclient_name", Site.Controller().Save_Client("Ben", "", other, "U4"));
            int otherId = db.client.Single(c => c.lastname == other).id;
            // This account's name has Site.Unique's value after the client's name, so it does not
            // block the delete, which returns "updatedclientstatus" and sets status 2.
            AccountUsing(name: other);
            Assert.Equal("updatedclientstatus", Site.Controller().GetNameFromMasterInput(otherId, other));
            Assert.Equal(1, new UsersContext().client.Find(id).status);
            Assert.Equal(2, new UsersContext().client.Find(otherId).status);
        }
    }
}
