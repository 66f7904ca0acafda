/*
 * Takes an aging report through its stages, one controller action per stage, and checks the month
 * and year texts each stage writes. The first save creates the report for a new code; its id is
 * then read back through Report and passed to every later action, and each action returns a string
 * naming its stage. The IHF BIR test also checks the projected dates that follow from the notice
 * date and that they are recomputed when the notice changes.
 */
using System;
using System.Linq;
using AlneRio.Models;
using Xunit;

namespace AlneRio.Tests
{
    public class AgingReportTests
    {
        /// <summary>
        /// Single expects exactly one report per code, which holds because each test makes its own
        /// code.
        /// </summary>
        private static AgingReport Report(string code)
        {
            return new UsersContext().agingreports.Single(a => a.generatedcode == code);
        }

        [Fact]
        public void HdmfReportRecordsEachStageAndCloses()
        {
            string code = Site.Unique("G");
            var march = new DateTime(2024, 3, 5);
            // The 2024-02-01 argument ends up as monthsubpro "February", and one of the 2024-01-01
            // arguments as the notice month "January".
            Assert.Equal("saveagingprebir", Site.Controller().Save_PreBIRAgingReportHDMF("Cruz, Ana", code, "U1", new DateTime(2024, 2, 1), "HDMF", new DateTime(2024, 1, 1), new DateTime(2024, 1, 1), new DateTime(2024, 1, 1)));
            int id = Report(code).id;
            Assert.Equal("saveagingprebir", Site.Controller().Save_PREBIRAgingReportFullpaymendate(id, new DateTime(2024, 2, 10)));
            // Each stage date is March 5 plus a further month: BIR submission March, BIR release
            // April, ROD submission May, ROD release June, pre-assessor July, assessor August.
            Assert.Equal("saveagingbir", Site.Controller().Save_BIRAgingReportHDMFSubmission(id, march));
            Assert.Equal("saveagingbir", Site.Controller().Save_BIRAgingReportHDMFReales(id, march.AddMonths(1)));
            Assert.Equal("saveagingrod", Site.Controller().Save_RODAgingReportSubmitted(id, march.AddMonths(2)));
            Assert.Equal("saveagingrod", Site.Controller().Save_RODAgingReportRealeas(id, march.AddMonths(3)));
            Assert.Equal("saveagingpreass", Site.Controller().Save_PreAssessorAgingReport(id, march.AddMonths(4)));
            Assert.Equal("saveagingass", Site.Controller().Save_AssessorAgingReport(id, march.AddMonths(5)));

            var report = Report(code);
            Assert.Equal(new[] { "January", "2024", "February", "2024", "March", "2024", "April", "2024" },
                new[] { report.month_notice_of_fullpayment_date, report.year_notice_of_fullpayment_date, report.monthsubpro, report.yearsubpro, report.monthsubactbir, report.yearsubactbir, report.monthreabir, report.yearreabir });
            Assert.Equal(new[] { "May", "June", "July", "August" }, new[] { report.monthsubrod, report.monthrearod, report.monthsubpreass, report.monthreaass });
            Assert.Equal(new DateTime(2024, 2, 10), report.fullpayment_date_prebir);
            Assert.Equal(march.AddMonths(5), report.date_released_assessors);

            // Closing works by code and sets the report's status to 4.
            Assert.Equal("updatedclientapprove", Site.Controller().UpdateAgingStatusReport(code));
            Assert.Equal(4, Report(code).status);
        }

        [Fact]
        public void BirAndRodDatesCanBeRecordedTogetherAndRedated()
        {
            string code = Site.Unique("G");
            Site.Controller().Save_PreBIRAgingReportHDMF("Cruz, Ana", code, "U1", new DateTime(2024, 2, 1), "HDMF", new DateTime(2024, 1, 1), new DateTime(2024, 1, 1), new DateTime(2024, 1, 1));
            int id = Report(code).id;
            // One call records BIR submission and release together, March and April 2024.
            Assert.Equal("saveagingbir", Site.Controller().Save_BIRAgingReportHDMFRealesSubmission(id, new DateTime(2024, 3, 1), new DateTime(2024, 4, 1)));
            var released = Report(code);
            Assert.Equal(new[] { "March", "2024", "April", "2024" }, new[] { released.monthsubactbir, released.yearsubactbir, released.monthreabir, released.yearreabir });
            // A later call overwrites both BIR months with May and June 2025; the ROD months set
            // to July and August are then redated to September and October, and date_released_rod
            // follows the last of them.
            Assert.Equal("saveagingbirihfbank", Site.Controller().Save_BIRAgingReportIHFBank(id, new DateTime(2025, 5, 1), new DateTime(2025, 6, 1)));
            Assert.Equal("saveagingrod", Site.Controller().Save_RODAgingReportSubRel(id, new DateTime(2025, 7, 1), new DateTime(2025, 8, 1)));
            Assert.Equal("saveagingrod", Site.Controller().Update_RODAgingReportSubmitted(id, new DateTime(2025, 9, 1)));
            Assert.Equal("saveagingrod", Site.Controller().Update_RODAgingReportReales(id, new DateTime(2025, 10, 1)));

            var report = Report(code);
            Assert.Equal(new[] { "May", "2025", "June", "2025" }, new[] { report.monthsubactbir, report.yearsubactbir, report.monthreabir, report.yearreabir });
            Assert.Equal(new[] { "September", "2025", "October", "2025" }, new[] { report.monthsubrod, report.yearsubrod, report.monthrearod, report.yearrearod });
            Assert.Equal(new DateTime(2025, 10, 1), report.date_released_rod);
        }

        [Fact]
        public void IhfBirProjectionsFollowTheNoticeAndMoveWithIt()
        {
            string code = Site.Unique("G");
            var notice = new DateTime(2024, 1, 1);
            Assert.Equal("saveagingprebir", Site.Controller().Save_PreBIRAgingReportIHFBIR("Cruz, Ana", code, "U1", "IHF", notice, notice, notice));
            AssertProjected(Report(code), notice);

            var later = new DateTime(2024, 11, 20);
            // Changing the notice date must recompute every projection and the notice month and
            // year.
            Assert.Equal("saveagingbir", Site.Controller().UpdateNoticeofullpaymentdate(Report(code).id, later));
            var redated = Report(code);
            AssertProjected(redated, later);
            Assert.Equal(new[] { "November", "2024" }, new[] { redated.month_notice_of_fullpayment_date, redated.year_notice_of_fullpayment_date });
        }

        /// <summary>
        /// The projections are 60, 90, 135, 195, 210 and 270 days after the notice, each later one
        /// adding a step to the one before (90+45, +60, +15, +60); from 2024-11-20, +60 days is
        /// 2025-01-19, so that month text reads "January 2025".
        /// </summary>
        private static void AssertProjected(AgingReport report, DateTime notice)
        {
            Assert.Equal(notice, report.notice_of_fullpayment_date);
            Assert.Equal(new DateTime?[] { notice.AddDays(60), notice.AddDays(90), notice.AddDays(135), notice.AddDays(195), notice.AddDays(210), notice.AddDays(270) },
                new[] { report.submissiondateprojected30, report.birrealeasedprojected90, report.prerodsubprojected45, report.rodsubprojected60, report.preasssubprojected15, report.assrelprojected60 });
            // Month and year are stored as two strings and checked joined by a space against the
            // date formatted "MMMM yyyy".
            Assert.Equal(string.Format("{0:MMMM yyyy}", notice.AddDays(60)), report.monthsubmissiondateprojected30 + " " + report.yearsubmissiondateprojected30);
            Assert.Equal(string.Format("{0:MMMM yyyy}", notice.AddDays(90)), report.monthbirreaprojected90 + " " + report.yearbirbirreaprojected90);
            Assert.Equal(string.Format("{0:MMMM yyyy}", notice.AddDays(270)), report.mo_assrelprojected60 + " " + report.yr_assrelprojected60);
        }
    }
}
