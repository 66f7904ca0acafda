/*
 * Drives the controller's document-stage actions against the test database. Each test saves rows
 * under a fresh code, calls the save and update actions, then reloads through a new UsersContext
 * to check what was stored. Dates are posted as "yyyy-MM-dd" strings in fixed argument positions.
 * The assertions show that an empty or null date leaves the column null on save and unchanged on
 * update. Each action's return string is checked as its success marker. Reloading through a
 * separate context each time means assertions see the database, not entities cached by the context
 * that saved them.
 */
using System;
using System.Linq;
using AlneRio.Controllers;
using AlneRio.Models;
using Xunit;

namespace AlneRio.Tests
{
    public class StageTests
    {
        /// <summary>
        /// Base date for the expectations: Feb1.AddDays(2) is 2024-02-03, matching a posted
        /// "2024-02-03".
        /// </summary>
        private static readonly DateTime Feb1 = new DateTime(2024, 2, 1);

        private static PreBIR PreBir(string code, string block)
        {
            // Single throws if no row or more than one row matches, so each code and block pair
            // must be saved exactly once per test.
            return new UsersContext().Prebir.Single(p => p.generatedcode == code && p.block == block);
        }

        [Fact]
        public void PreBirStoresGivenDatesAndUpdatesWithoutFullPaymentKeepIt()
        {
            string code = Site.Unique("G");
            // The fourth argument "2024-02-01" is the unit_no date and the eighteenth,
            // "2024-02-03", is doas; dst is posted empty.
            Assert.Equal("save", Site.Controller().Save_DocumentStatus("Ana", code, "B1", "2024-02-01", "1000", "T1", "", "", "", "", "", "TD1", "", "", "", "", "", "2024-02-03", "", "", "", "", "", "", "first"));
            var saved = PreBir(code, "B1");
            // unit_no, doas and dst are nullable dates here, so null means the column was left
            // unset.
            Assert.Equal(new DateTime?[] { Feb1, Feb1.AddDays(2), null }, new[] { saved.unit_no, saved.doas, saved.dst });
            // This variant takes no unit_no date: "2024-02-04" at its seventeenth position lands
            // in dst, and unit_no and doas stay null.
            Assert.Equal("saveone", Site.Controller().Save_DocumentStatusone("Ana", code, "B2", "1000", "T2", "", "", "", "", "", "TD2", "", "", "", "", "", "", "2024-02-04", "", "", "", "", "", "r"));
            var one = PreBir(code, "B2");
            Assert.Equal(new DateTime?[] { null, null, Feb1.AddDays(3) }, new[] { one.unit_no, one.doas, one.dst });

            // Empty unit_no and doas arguments keep the stored Feb1 and Feb1+2, "2024-02-05" sets
            // notarized_doas, and updated_by becomes the signed-in "tester".
            Assert.Equal("updatedprebir", Site.Controller().Update_PreBIR(saved.id, "B1", "", "2000", "T1", "", "", "", "", "", "TD1", "", "", "", "", "", "", "", "2024-02-05", "", "", "", "", "second"));
            var updated = PreBir(code, "B1");
            Assert.Equal(new DateTime?[] { Feb1, Feb1.AddDays(2), Feb1.AddDays(4) }, new[] { updated.unit_no, updated.doas, updated.notarized_doas });
            Assert.Equal(new[] { "2000", "second", "tester" }, new[] { updated.tcp, updated.remarks, updated.updated_by });
            // This variant updates the same B1 row by id: "2024-02-06" (Feb1+5) goes into ewt,
            // unit_no stays Feb1, and tcp is replaced.
            Assert.Equal("updatedprebirone", Site.Controller().Update_PreBIRone(saved.id, "B1", "3000", "T1", "", "", "", "", "", "TD1", "", "", "", "", "", "", "", "", "", "2024-02-06", "", "", "third"));
            updated = PreBir(code, "B1");
            Assert.Equal(new DateTime?[] { Feb1, Feb1.AddDays(5) }, new[] { updated.unit_no, updated.ewt });
            Assert.Equal("3000", updated.tcp);
        }

        [Fact]
        public void OmittedDatesAreLeftUnsetOnSaveAndKeptOnUpdate()
        {
            string code = Site.Unique("G");
            // A null unit_no date and null trailing dates leave those columns null; only doas gets
            // "2024-02-03".
            Site.Controller().Save_DocumentStatus("Ana", code, "B1", null, "1000", "T1", "", "", "", "", "", "TD1", "", "", "", "", "", "2024-02-03", null, null, null, null, null, null, "r");
            Site.Controller().Save_DocumentStatusone("Ana", code, "B2", "1000", "T2", "", "", "", "", "", "TD2", "", "", "", "", "", null, "2024-02-04", null, null, null, null, null, "r");
            PreBIR saved = PreBir(code, "B1"), one = PreBir(code, "B2");
            // one.doas is null because Save_DocumentStatusone was posted null in every date
            // position except dst.
            Assert.Equal(new DateTime?[] { null, Feb1.AddDays(2), null, null }, new[] { saved.unit_no, saved.doas, saved.dst, one.doas });
            // B3 gets all three of unit_no, doas and dst (Feb1, Feb1+2, Feb1+3), so the update
            // below can show that nulls keep them.
            Site.Controller().Save_DocumentStatus("Ana", code, "B3", "2024-02-01", "1000", "T1", "", "", "", "", "", "TD1", "", "", "", "", "", "2024-02-03", "2024-02-04", null, null, null, null, null, "r");
            // Null unit_no, doas and dst keep the B3 values, while "2024-02-05" becomes
            // notarized_doas, that is Feb1+4.
            Site.Controller().Update_PreBIR(PreBir(code, "B3").id, "B3", null, "2000", "T1", "", "", "", "", "", "TD1", "", "", "", "", "", null, null, "2024-02-05", null, null, null, null, "u");
            // Uses the B2 id read before these updates; dst stays at Feb1+3 and "2024-02-06" sets
            // ewt to Feb1+5.
            Site.Controller().Update_PreBIRone(one.id, "B2", "2000", "T2", "", "", "", "", "", "TD2", "", "", "", "", "", null, null, null, null, "2024-02-06", null, null, "u");
            PreBIR full = PreBir(code, "B3");
            one = PreBir(code, "B2");
            Assert.Equal(new DateTime?[] { Feb1, Feb1.AddDays(2), Feb1.AddDays(3), Feb1.AddDays(4), Feb1.AddDays(3), Feb1.AddDays(5) },
                new[] { full.unit_no, full.doas, full.dst, full.notarized_doas, one.dst, one.ewt });

            // No account row exists for this code, yet the assertion below shows a bir row is
            // still stored; a null submission and a null seventh argument leave those dates unset.
            Site.Controller().Save_BIR(code, null, "2024-03-10", "BIR1", "RD1", "AS1", null, "E1", "", "", "", "", "", "Ana", "x");
            var bir = new UsersContext().bir.Single(b => b.generatedcode == code);
            Assert.Equal(new DateTime?[] { null, new DateTime(2024, 3, 10), null }, new[] { bir.submission, bir.released, bir.ecar_expirry_date });
        }

        [Fact]
        public void RemarksOfABlockAreListedOncePerRemark()
        {
            string block = Site.Unique("B");
            // The duplicate "Missing DOAS" is posted twice, and each call still reports success.
            foreach (string remark in new[] { "Missing DOAS", "Missing DOAS", "Unsigned" })
            {
                Assert.Equal("saveremarksprebir", Site.Controller().Save_PreBIRRemarks(remark, block, "G", "", "", "", "", ""));
            }
            // The remarks are sorted before comparing, and the expected list holds the duplicated
            // remark only once.
            Assert.Equal(new[] { "Missing DOAS", "Unsigned" }, MastersController.GetRemark(block).Select(r => r.remarks).OrderBy(r => r));
        }

        [Fact]
        public void ExportSheetRowTakesEachStage()
        {
            string code = Site.Unique("G");
            // Export creates the exportExcels row for this code; every later stage addresses that
            // row by its id.
            Assert.Equal("ExportSavePreBir", Site.Controller().Export(code, "Ana", "U1", "P1", "HDMF", "2024-01-05"));
            int id = new UsersContext().exportExcels.Single(e => e.generatedcode == code).id;
            Assert.Equal("ExportSavePreBir", Site.Controller().ExportPreBir(id, "2024-01-05", "1000", "T1", "TD1", "d", "", "", "", "", "", "", "r1", "Pre-BIR"));
            // Overwrites tcp and remarks1 from the Pre-BIR step while keeping fullpamentdate.
            Assert.Equal("updatedexportprebir", Site.Controller().UpdateExportPreBir(id, "2000", "T1", "TD1", "d", "", "", "", "", "", "", "r1b", "Pre-BIR done"));
            // Only the status changes here; the later assertion shows documentstatus ends as the
            // last stage's value.
            Assert.Equal("updatedexportprebir", Site.Controller().SaveStatusExportBIR(id, "BIR"));
            Assert.Equal("updatedexportprebir", Site.Controller().Save_Pre_RODExporttoExcel(id, "t1", "t2", "t3", "r2", "Pre-ROD"));
            Assert.Equal("updateexportassessor", Site.Controller().Save_ExportPre_Assessor(id, "s1", "r3", "Assessor"));
            var row = new UsersContext().exportExcels.Find(id);
            // Values from each stage survive the later ones, and documentstatus holds only the
            // last status posted, "Assessor".
            Assert.Equal(new[] { "2024-01-05", "2000", "r1b", "t1", "r2", "s1", "r3", "Assessor" },
                new[] { row.fullpamentdate, row.tcp, row.remarks1, row.titlerequestdate, row.remarks2, row.datesubmitted, row.remarks3, row.documentstatus });
            // The same "2024-01-05" is also stored parsed as a date, alongside the string kept in
            // fullpamentdate.
            Assert.Equal(new DateTime(2024, 1, 5), row.notice_of_fullpayment_date);
        }

        [Fact]
        public void BirIsSavedUpdatedAndKeepsItsLocationWhenNoneIsPosted()
        {
            var account = Site.Account();
            // submission "2024-03-01" is Feb1.AddMonths(1); released is posted empty and stays
            // null.
            Assert.Equal("savebir", Site.Controller().Save_BIR(account.generatedcode, "2024-03-01", "", "BIR1", "RD1", "AS1", "", "E1", "", "", "", "", "", account.account, "x"));
            var bir = new UsersContext().bir.Single(b => b.generatedcode == account.generatedcode);
            Assert.Equal(new DateTime?[] { Feb1.AddMonths(1), null }, new[] { bir.submission, bir.released });
            // An empty submission keeps the saved date, while released and ecar_no take the posted
            // values.
            Assert.Equal("updatedbir", Site.Controller().Update_BIR(bir.id, "", "2024-03-10", "E2", "", "", "", "", "", "", "y"));
            // A null BIR location keeps "BIR1", while the ROD and assessor locations are replaced.
            Assert.Equal("updatedClientaccountbir", Site.Controller().UpdateAccountClientBIR(bir.id, null, "RD2", "AS2"));
            bir = new UsersContext().bir.Find(bir.id);
            Assert.Equal(new DateTime?[] { Feb1.AddMonths(1), new DateTime(2024, 3, 10) }, new[] { bir.submission, bir.released });
            Assert.Equal(new[] { "E2", "BIR1", "RD2", "AS2" }, new[] { bir.ecar_no, bir.bir_location, bir.rod_location, bir.assessor_location });
            // A non-null location replaces the stored one.
            Assert.Equal("updatedClientaccountbir", Site.Controller().UpdateAccountClientBIR(bir.id, "BIR3", "RD2", "AS2"));
            Assert.Equal("BIR3", new UsersContext().bir.Find(bir.id).bir_location);

            Assert.Equal("updatedBIR", Site.Controller().UpdateBIR(account.id));
            Assert.Equal("updatedclientstatus", Site.Controller().UpdateClientstatus(account.id));
            var stamped = new UsersContext().Account.Find(account.id);
            // Only the date parts are compared with today, because the stamps also carry a time.
            Assert.Equal(new object[] { "tester", DateTime.Today, "tester", DateTime.Today }, new object[] { stamped.updated_by_bir, stamped.dateupdate_bir.Value.Date, stamped.updated_by_prebir, stamped.dateupdate_prebir.Value.Date });
        }

        [Fact]
        public void PreRodAndRodAreSavedAndUpdated()
        {
            var account = Site.Account();
            string code = account.generatedcode;
            // The integer arguments are flags stored on the pre-ROD row; the first date fills
            // title_request_ate.
            Assert.Equal("saveprerod", Site.Controller().Save_Pre_ROD(code, "2024-04-01", "", "", account.account, 1, 1, 0, 0, 1, 0, 1, 0, 1, 0, 1, 0, "z"));
            var added = new UsersContext().prerod.Single(p => p.generatedcode == code);
            int preRod = added.id;
            // An empty first date keeps title_request_ate, "2024-04-05" sets
            // title_availability_date, and the assertion checks dateadded is not reset.
            Assert.Equal("updatedPreROD", Site.Controller().Update_PreROD(preRod, "", "2024-04-05", "", 1, 1, 1, 0, 1, 0, 1, 0, 1, 0, 1, 1, "z2"));
            var saved = new UsersContext().prerod.Find(preRod);
            Assert.Equal(added.dateadded, saved.dateadded);
            Assert.Equal(new DateTime?[] { new DateTime(2024, 4, 1), new DateTime(2024, 4, 5), null }, new[] { saved.title_request_ate, saved.title_availability_date, saved.date_completed });
            Assert.Equal(new[] { 1, 1 }, new[] { saved.dor, saved.sec_cert_bylaws_sec_reg });

            Assert.Equal("saverod", Site.Controller().Save_ROD(account.account, code, "2024-05-01", "", "BIR1", "RD1", "AS1", "", "", "EP1", "", "", "", "", "", "T1", "", "", "", "", "", "r"));
            Assert.Equal("saverodone", Site.Controller().Save_RODOne(account.account, code, "", "2024-05-02", "EP2", "BIR1", "RD1", "AS1", "", "", "", "", "", "T2", "", "", "", "", "", "r"));
            // Both ROD actions add rows under the same code; ordering by id puts the Save_ROD row
            // first.
            var rods = new UsersContext().rods.Where(r => r.generatedcode == code).OrderBy(r => r.id).ToList();
            // "2024-05-03" sets mortgage_sub, while empty date arguments keep date_submitted from
            // the save.
            Assert.Equal("UpdatedRod", Site.Controller().Update_ROD(rods[0].id, "", "2024-05-03", "", "EP1b", "", "", "", "", "", "", "T1", "", "", "", "", "", "r"));
            // Update_ROD1 replaces date_submitted with "2024-05-04" and keeps date_released from
            // Save_RODOne.
            Assert.Equal("UpdatedROD", Site.Controller().Update_ROD1(rods[1].id, "2024-05-04", "EP2b", "", "", "", "", "", "", "T2", "", "", "", "", "", "r"));
            // Only the first row's locations change, so the second row still shows "RD1".
            Assert.Equal("updatedClientaccountrod", Site.Controller().UpdateAccountClientROD(rods[0].id, "BIR2", "RD2", "AS2"));
            var first = new UsersContext().rods.Find(rods[0].id);
            var second = new UsersContext().rods.Find(rods[1].id);
            Assert.Equal(new DateTime?[] { new DateTime(2024, 5, 1), new DateTime(2024, 5, 3), null }, new[] { first.date_submitted, first.mortgage_sub, first.date_released });
            Assert.Equal(new DateTime?[] { new DateTime(2024, 5, 4), new DateTime(2024, 5, 2) }, new[] { second.date_submitted, second.date_released });
            Assert.Equal(new[] { "EP1b", "BIR2", "RD2", "EP2b", "RD1" }, new[] { first.epeb_no, first.bir_location, first.rod_location, second.epeb_no, second.rod_location });
        }

        [Fact]
        public void PreAssessorAndAssessorAreSaved()
        {
            string code = Site.Unique("G");
            Assert.Equal("savePreAssessor", Site.Controller().Save_Pre_Assessor("Ana", code, "2024-06-01", 1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 1, 0, "p"));
            Assert.Equal(new DateTime(2024, 6, 1), new UsersContext().preassessors.Single(p => p.generatedcode == code).date_completed);
            Assert.Equal("saveassessor", Site.Controller().Save_Assessor(code, "2024-06-10", "Ana", "TX", "BIR1", "RD1", "AS1", "L1", "", "", "", "LU", "B1", "", "", "", "a"));
            int id = new UsersContext().assessors.Single(a => a.generatedcode == code).id;
            Assert.Equal("updatedClientaccountass", Site.Controller().UpdateAccountClientASS(id, "BIR2", "RD2", "AS2"));
            var assessor = new UsersContext().assessors.Find(id);
            // Checks that the update replaced only the locations and kept the tax declaration
            // numbers and date saved by Save_Assessor.
            Assert.Equal(new object[] { "TX", "L1", "B1", "AS2", new DateTime(2024, 6, 10) }, new object[] { assessor.tax_dec_no, assessor.tax_dex_no_land, assessor.tax_dex_no_building, assessor.assessor_location, assessor.date_released });
        }

        [Fact]
        public void StatusStepsStoreThePostedStatusPlusOneAndStageEndsSetTheirOwn()
        {
            var account = Site.Account();
            // The five status actions share one shape (controller, account id, posted status), so
            // one loop checks them all.
            var steps = new Func<MastersController, int, int, string>[] { (c, id, s) => c.UpdateClientSatatus(id, s), (c, id, s) => c.UpdateClientstatusBIR(id, s), (c, id, s) => c.UpdateClientstatusPREROD(id, s), (c, id, s) => c.UpdateClientstatusPreAss(id, s), (c, id, s) => c.UpdateClientstatusAss(id, s) };
            foreach (var step in steps)
            {
                // Posting 3 must store 4. The 0 posted afterwards resets the status, so each
                // step's 4 comes from its own posting.
                step(Site.Controller(), account.id, 3);
                Assert.Equal(4, new UsersContext().Account.Find(account.id).status);
                step(Site.Controller(), account.id, 0);
            }
            // An id with no account gives "Error" instead of a success marker.
            Assert.Equal("Error", Site.Controller().UpdateClientSatatus(-1, 1));
            // Stage ends store fixed values rather than adding one: pre-ROD gives 4, ROD gives 5,
            // and assessor gives 7.
            Assert.Equal("updatedprerod", Site.Controller().UpdatePreROD(account.id));
            Assert.Equal(4, new UsersContext().Account.Find(account.id).status);
            Assert.Equal("updatedrod", Site.Controller().UpdateROD(account.id));
            Assert.Equal(5, new UsersContext().Account.Find(account.id).status);
            Assert.Equal("updateassessor", Site.Controller().UpdateAssessor(account.id));
            var done = new UsersContext().Account.Find(account.id);
            // Each stage end also stamps the signed-in user into its own updated_by column.
            Assert.Equal(new object[] { 7, "tester", "tester", "tester" }, new object[] { done.status, done.updated_by_prerod, done.updated_by_rod, done.updated_by_assessor });
        }
    }
}
