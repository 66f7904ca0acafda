/*
 * Drives accounts through their life by calling controller actions from Site.Controller() and
 * checking both the string each action returns and the rows it leaves behind. Every read-back uses
 * a fresh UsersContext, because a context that already tracks an entity hands back its old values.
 * The asserted statuses trace the flow: a saved account is 1, approval makes it 2, readiness for
 * turnover 7 and completion 8, a pull-out 21 and a cancellation 20, with the PreBir and aging rows
 * moved alongside. Each test makes its own accounts and codes and finds rows by them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AlneRio.Controllers;
using AlneRio.Models;
using Xunit;

namespace AlneRio.Tests
{
    public class AccountTests
    {
        [Fact]
        public void AccountIsCreatedOncePerUnitAndEdited()
        {
            string name = Site.Unique("A"), code = MastersController.RandomString(8);
            // RandomString(8) must give exactly eight characters, each an upper-case letter or a
            // digit.
            Assert.Matches(new Regex("^[A-Z0-9]{8}$"), code);
            // Save_Account takes the name, code, project, company, BIR, ROD and assessor
            // locations, financing, notice date text and unit, in the order UpdateAccountClient's
            // fields are checked below.
            Assert.Equal("saveaccount", Site.Controller().Save_Account(name, code, "P1", "Dev", "BIR1", "RD1", "AS1", "HDMF", "2024-01-05", "U1"));
            // The same name on unit U1 is refused even with another code, while the same name on
            // unit U2 is accepted, so the duplicate check is per name and unit.
            Assert.Equal("Account already created for this unit.", Site.Controller().Save_Account(name, "OTHER", "P1", "Dev", "BIR1", "RD1", "AS1", "HDMF", "2024-01-05", "U1"));
            Assert.Equal("saveaccount", Site.Controller().Save_Account(name, code + "2", "P1", "Dev", "BIR1", "RD1", "AS1", "HDMF", "2024-01-05", "U2"));
            var account = new UsersContext().Account.Single(a => a.generatedcode == code);
            // A new account gets status 1 and the signed-in user "tester" as added_by, and the
            // text "2024-01-05" is stored as a date.
            Assert.Equal(new object[] { 1, "tester", new DateTime(2024, 1, 5) }, new object[] { account.status, account.added_by, account.notice_of_fullpayment_date });

            Assert.Equal("updatedClientaccount", Site.Controller().UpdateAccountClient(account.id, "P2", "Dev2", "BIR2", "RD2", "AS2", "IHF", new DateTime(2024, 2, 1)));
            account = new UsersContext().Account.Find(account.id);
            Assert.Equal(new object[] { "P2", "Dev2", "BIR2", "RD2", "AS2", "IHF", new DateTime(2024, 2, 1) },
                new object[] { account.project, account.company_name, account.location, account.rd_location, account.ass_location, account.financing, account.notice_of_fullpayment_date });
        }

        [Fact]
        public void DocumentsOfAnAccountAreSaved()
        {
            var account = Site.Account();
            // An uploaded PDF is written under Site.Folder at doc_path, which starts with
            // "/Documents/", the account name and a space, and its row gets filestatus 2 and
            // extension ".pdf".
            Site.Controller().UploadFile(new Site.Upload("application/pdf"), "Deed", account.account, "P1", "U1", "signed", account.generatedcode, "deed.pdf");
            var upload = new UsersContext().documents.Single(d => d.generatedcode == account.generatedcode);
            Assert.StartsWith("/Documents/" + account.account + " ", upload.doc_path);
            Assert.True(File.Exists(Path.Combine(Site.Folder, upload.doc_path.TrimStart('/'))));
            Assert.Equal(new object[] { 2, ".pdf", "tester" }, new object[] { upload.filestatus, upload.file_extension, upload.addedby });

            // Save_Document stores the path it is given as it stands and gets filestatus 1, unlike
            // an upload.
            Assert.Equal("savedocuments", Site.Controller().Save_Document(account.account, "Tax", "P1", "U1", "/x.pdf", "c"));
            var row = new UsersContext().documents.Single(d => d.accountname == account.account && d.documentname == "Tax");
            Assert.Equal(new object[] { 1, "/x.pdf" }, new object[] { row.filestatus, row.doc_path });
            // Exactly one clientdocs row must exist for the account's id afterwards.
            Assert.Equal("saveclientdocs", Site.Controller().Save_ClientDocs(account.id));
            Assert.Equal(1, new UsersContext().clientdocs.Count(d => d.customer_id == account.id));
        }

        [Fact]
        public void UploadsSaveNothingForAFileThatIsNotPdfOrNone()
        {
            // A text/plain upload and a null file must both be turned away by every upload action.
            foreach (var file in new[] { new Site.Upload("text/plain"), null })
            {
                string code = Site.Unique("G"), name = Site.Unique("N");
                var upload = Site.Controller();
                upload.UploadFile(file, "Deed", name, "P1", "U1", "", code, "");
                Site.Controller().PullOut(file, "", name, code);
                Site.Controller().Cancelled(file, "", name, code);
                var turnOver = Site.Controller();
                turnOver.Save_TurnOver(file, name, code, "U1", "P1", "Title", "T1", "TD1", "2024-01-01", "Ana", "Ben", "");
                // Only the UploadFile and Save_TurnOver controllers are kept, so only their
                // messages are checked; PullOut and Cancelled are judged by the rows and files
                // below.
                Assert.All(new[] { upload, turnOver }, c => Assert.StartsWith("ERROR: file must", (string)c.TempData["Message"]));
                var db = new UsersContext();
                // The four counts are summed, so a row left in any one of the tables fails the
                // test.
                Assert.Equal(0, db.documents.Count(d => d.generatedcode == code) + db.pullouts.Count(p => p.generatedcode == code)
                    + db.cancels.Count(c => c.generatedcode == code) + db.turnovers.Count(t => t.generatedcode == code));
                // No file whose name starts with the account name may appear anywhere under
                // Site.Folder.
                Assert.Empty(Directory.EnumerateFiles(Site.Folder, name + "*", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void ApprovalMovesAccountAndPreBirToApproved()
        {
            var account = Site.Account();
            var prebir = Site.PreBir(account.generatedcode);
            // Approving by the PreBir's id moves the PreBir and its account, found through the
            // shared code, to status 2.
            Assert.Equal("updatedclientapprove", Site.Controller().UpdateClientAprrove(prebir.id));
            var db = new UsersContext();
            Assert.Equal(2, db.Account.Find(account.id).status);
            var approved = db.Prebir.Find(prebir.id);
            // Comparing with DateTime.Today requires date_approve to carry no time of day.
            Assert.Equal(new object[] { 2, "tester", DateTime.Today }, new object[] { approved.status, approved.approve_by, approved.date_approve });

            var other = Site.Account();
            // UpdateStatusAprrove moves an account to status 2 by its own id, with no PreBir
            // involved.
            Assert.Equal("updatestatusapprove", Site.Controller().UpdateStatusAprrove(other.id));
            Assert.Equal(2, new UsersContext().Account.Find(other.id).status);
        }

        /// <summary>
        /// Returns the account, PreBir and aging statuses for one code in that order; Single throws
        /// when a table has no row or several rows for the code.
        /// </summary>
        private static int[] Statuses(string code)
        {
            var db = new UsersContext();
            return new[] { db.Account.Single(a => a.generatedcode == code).status, db.Prebir.Single(p => p.generatedcode == code).status, db.agingreports.Single(a => a.generatedcode == code).status };
        }

        [Fact]
        public void PullOutAndCancellationMoveAccountPreBirAndAgingRows()
        {
            var pulled = Site.Account();
            var cancelled = Site.Account();
            foreach (var account in new[] { pulled, cancelled })
            {
                Site.PreBir(account.generatedcode);
                // Each account gets a PreBir and an aging report first, so that Statuses finds a
                // row in all three tables.
                Site.Controller().Save_PreBIRAgingReportIHFBIR(account.account, account.generatedcode, "U1", "IHF", DateTime.Today, DateTime.Today, DateTime.Today);
            }
            Site.Controller().PullOut(new Site.Upload("application/pdf"), "moved", pulled.account, pulled.generatedcode);
            Site.Controller().Cancelled(new Site.Upload("application/pdf"), "backed out", cancelled.account, cancelled.generatedcode);
            // A pull-out leaves account 21, PreBir 3 and aging 2; a cancellation leaves 20, 4 and
            // 3.
            Assert.Equal(new[] { 21, 3, 2 }, Statuses(pulled.generatedcode));
            Assert.Equal(new[] { 20, 4, 3 }, Statuses(cancelled.generatedcode));
            var db = new UsersContext();
            Assert.StartsWith("/CancelledFile/" + pulled.account, db.pullouts.Single(p => p.generatedcode == pulled.generatedcode).document_attach);
            Assert.StartsWith("/CancelledFile/" + cancelled.account, db.cancels.Single(c => c.generatedcode == cancelled.generatedcode).document_attach);

            var other = Site.Account();
            var prebir = Site.PreBir(other.generatedcode);
            // These two actions work by code and give the account and PreBir the same statuses as
            // PullOut, 21 and 3; this account has no aging row.
            Assert.Equal("updatedclientapprove", Site.Controller().UpdateClientPullOut(other.generatedcode));
            Assert.Equal("updatedclientapprove", Site.Controller().UpdatePreBIRPullOut(other.generatedcode));
            Assert.Equal(21, new UsersContext().Account.Find(other.id).status);
            Assert.Equal(3, new UsersContext().Prebir.Find(prebir.id).status);
        }

        [Fact]
        public void TurnOverIsReadiedRecordedAndDone()
        {
            // The account starts at status 6, and the action moves it to 7, recording the user and
            // a time, which is why only its Date part is compared.
            var account = Site.Account(6);
            Assert.Equal("updatedclientstatus", Site.Controller().UpdateTurnOverClient(account.generatedcode));
            var ready = new UsersContext().Account.Find(account.id);
            Assert.Equal(new object[] { 7, "tester", DateTime.Today }, new object[] { ready.status, ready.updated_by_TurnOver, ready.dateupdate_TurnOver.Value.Date });

            // The text "2024-07-01" must come back as the date 2024-07-01 in date_forwarded.
            Site.Controller().Save_TurnOver(new Site.Upload("application/pdf"), account.account, account.generatedcode, "U1", "P1", "Title", "T1", "TD1", "2024-07-01", "Ana", "Ben", "done");
            var turnover = new UsersContext().turnovers.Single(t => t.generatedcode == account.generatedcode);
            Assert.Equal(new DateTime(2024, 7, 1), turnover.date_forwarded);
            Assert.StartsWith("/Documents/" + account.account + " ", turnover.doc_path);

            Assert.Equal("updatedclientapprove", Site.Controller().UpdateClientSatatusTurnOver(account.generatedcode));
            var done = new UsersContext().Account.Find(account.id);
            // date_Turn_over_by_Done holds the user name, and date_Turn_over_Done a time that is
            // compared by its date only.
            Assert.Equal(new object[] { 8, "tester", DateTime.Today }, new object[] { done.status, done.date_Turn_over_by_Done, done.date_Turn_over_Done.Value.Date });
        }
    }
}
