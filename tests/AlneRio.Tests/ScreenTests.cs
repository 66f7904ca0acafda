/*
 * Checks what each screen's action puts in ViewBag: which accounts or PreBir rows a list holds,
 * chosen by status. Accounts are made with a given status through Site.Account and PreBir rows
 * through Site.PreBir, then the test asserts which ids a list contains and which it leaves out.
 * The action is called first and ViewBag read from the same controller afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using AlneRio.Models;
using Xunit;

namespace AlneRio.Tests
{
    /// <summary>What each screen's action hands its view.</summary>
    public class ScreenTests
    {
        private static List<int> Ids(object rows)
        {
            // The id is read through dynamic binding, so the row's type needn't be known here; the
            // list must cast to IEnumerable<object> and each row must have an int id, or this
            // throws.
            return ((IEnumerable<object>)rows).Select(row => (int)((dynamic)row).id).ToList();
        }

        [Fact]
        public void DocumentStatusListsAccountsInProcessAndTheExportSheet()
        {
            // Status 7 counts as in process for DocumentStatus, status 8 as done and left out.
            var inProcess = Site.Account(7);
            var done = Site.Account(8);
            Site.Controller().Export(inProcess.generatedcode, inProcess.account, "U1", "P", "HDMF", "2024-01-05");
            var controller = Site.Controller();
            Assert.IsType<ViewResult>(controller.DocumentStatus());
            List<int> accounts = Ids(controller.ViewBag.CIS);
            Assert.Contains(inProcess.id, accounts);
            Assert.DoesNotContain(done.id, accounts);
            // Export must add a row for the account to the sheet that DocumentStatus hands its
            // view in EXPORT.
            Assert.Contains(inProcess.generatedcode, ((IEnumerable<ExportExcel>)controller.ViewBag.EXPORT).Select(e => e.generatedcode));
        }

        [Fact]
        public void TurnOverListsReadyAccountsAndHistoryListsTurnedOverOnes()
        {
            var ready = Site.Account(7);
            var inProcess = Site.Account(6);
            var done = Site.Account(8);
            var controller = Site.Controller();
            controller.TurnOver();
            // The turnover list holds status 7 accounts only, not 6 or 8, while the history below
            // holds status 8.
            List<int> forProcess = Ids(controller.ViewBag.forprocess);
            Assert.Contains(ready.id, forProcess);
            Assert.DoesNotContain(inProcess.id, forProcess);
            Assert.DoesNotContain(done.id, forProcess);
            controller.TurnOverViewHistory();
            List<int> history = Ids(controller.ViewBag.CIS);
            Assert.Contains(done.id, history);
            Assert.DoesNotContain(ready.id, history);
        }

        [Fact]
        public void MasterAndAccountHistoryShowOneAccountWithItsStages()
        {
            var account = Site.Account(2);
            var saved = Site.PreBir(account.generatedcode, 1);
            var approved = Site.PreBir(account.generatedcode, 2);
            var controller = Site.Controller();
            // Master lists the account's PreBir rows of status 1 and 2, while AccountHistory below
            // lists only the approved one of status 2.
            controller.Master(account.id);
            Assert.Equal(new[] { account.id }, Ids(controller.ViewBag.client));
            List<int> prebirs = Ids(controller.ViewBag.prebir);
            Assert.Contains(saved.id, prebirs);
            Assert.Contains(approved.id, prebirs);
            Assert.NotNull(controller.ViewBag.account);
            controller.AccountHistory(account.id);
            Assert.Equal(new[] { account.id }, Ids(controller.ViewBag.client));
            prebirs = Ids(controller.ViewBag.prebir);
            Assert.Contains(approved.id, prebirs);
            Assert.DoesNotContain(saved.id, prebirs);
        }

        [Fact]
        public void ApprovalListsSavedPreBirAndArchiveListsPulledOutAndCancelled()
        {
            string code = Site.Unique("G");
            var saved = Site.PreBir(code, 1);
            var pulledOut = Site.PreBir(code, 3);
            var cancelled = Site.PreBir(code, 4);
            var controller = Site.Controller();
            controller.DocumentApprov();
            // The approval screen lists PreBir rows of status 1, and the archive lists status 3 as
            // pulled out and status 4 as cancelled.
            List<int> forApproval = Ids(controller.ViewBag.prebir);
            Assert.Contains(saved.id, forApproval);
            Assert.DoesNotContain(pulledOut.id, forApproval);
            controller.Archive();
            Assert.Contains(pulledOut.id, Ids(controller.ViewBag.PullOut));
            Assert.DoesNotContain(cancelled.id, Ids(controller.ViewBag.PullOut));
            Assert.Contains(cancelled.id, Ids(controller.ViewBag.Cancel));
            Assert.DoesNotContain(saved.id, Ids(controller.ViewBag.Cancel));
        }
    }
}
