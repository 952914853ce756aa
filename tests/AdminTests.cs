/*
 * Drives the admin pages with a Browser that keeps the session cookie and resends each page's
 * hidden fields, so report and date changes post back like a real form. Report cells are checked
 * against hits sent to the site and against counts read from its database. Pages and referers get
 * a Guid so their rows start at zero. Visitor and per-date totals are read from the database
 * instead, since other tests add to today's rows.
 */
using System;
using System.Globalization;
using Xunit;

namespace StatMentorNET.Tests
{
	public class AdminTests
	{
		private static void ShowReport(Browser browser, string report)
		{
			// Naming lbReport as the event target makes the server handle the post as a change of
			// that list.
			browser.Post("__EVENTTARGET", "lbReport", "lbReport", report);
		}

		private static void SetDates(Browser browser, string report, DateTime start, DateTime end)
		{
			// Months go as invariant English names and days unpadded, so the fifth of March sends
			// "March" and "5".
			browser.Post("lbReport", report, "btnStartEnd", "Set dates",
				"ddlYearStart", start.Year.ToString(), "ddlMonthStart", start.ToString("MMMM", CultureInfo.InvariantCulture), "ddlDayStart", start.Day.ToString(),
				"ddlYearEnd", end.Year.ToString(), "ddlMonthEnd", end.ToString("MMMM", CultureInfo.InvariantCulture), "ddlDayEnd", end.Day.ToString());
		}

		[Theory]
		[InlineData("admin.aspx")]
		[InlineData("adminignore.aspx")]
		public void AdminPagesWithoutLoginGoToLogin(string page)
		{
			Browser browser = new Browser();
			browser.Get(page);
			// Url is the address of the final response after redirects, so this checks where the
			// request landed.
			Assert.EndsWith("/adminlogin.aspx", browser.Url);
		}

		[Fact]
		public void WrongPasswordStaysOnLogin()
		{
			Browser browser = new Browser();
			// Prefixing "wrong" gives a longer string that can never equal the set password.
			browser.LogIn("wrong" + Site.Setting("StatMentorPassword"));
			Assert.EndsWith("/adminlogin.aspx", browser.Url);
			// A failed login must not leave a session that opens the admin page.
			browser.Get("admin.aspx");
			Assert.EndsWith("/adminlogin.aspx", browser.Url);
		}

		[Fact]
		public void RightPasswordReachesAdminWithThisYearSelected()
		{
			Browser browser = Browser.LoggedIn();
			Assert.EndsWith("/admin.aspx", browser.Url);
			string year = DateTime.Now.Year.ToString();
			Assert.Contains("<option selected=\"selected\" value=\"" + year + "\">" + year + "</option>", browser.Html);
		}

		[Fact]
		public void EachReportShowsWhatHitsMade()
		{
			string page = "http://report.example/" + Guid.NewGuid();
			string referer = "http://link.example/" + Guid.NewGuid();
			Site.Hit(page, referer);
			Browser browser = Browser.LoggedIn();

			ShowReport(browser, "Visitors");
			// Compares with the database sum, not 1, because every test adds to today's visitor
			// row.
			Assert.Equal(Site.Scalar(Site.Visits, null), browser.Cell(Site.Today));
			ShowReport(browser, "Pageviews per page");
			Assert.Equal(1, browser.Cell(page));
			ShowReport(browser, "Pageviews per date");
			// Null is passed for @page, which this query does not use.
			Assert.Equal(Site.Scalar("select sum(antal) from pageview where datum=@datum", null), browser.Cell(Site.Today));
			ShowReport(browser, "Referers");
			Assert.Equal(1, browser.Cell(referer));
		}

		[Fact]
		public void EndBeforeStartIsRefused()
		{
			Browser browser = Browser.LoggedIn();
			SetDates(browser, "Visitors", DateTime.Now, DateTime.Now.AddDays(-1));
			Assert.Contains("Error setting date. Resetting", browser.Html);
		}

		[Fact]
		public void OneDayRangeShowsThatDaysRowsOnly()
		{
			string page = "http://oneday.example/" + Guid.NewGuid();
			Site.Hit(page, "");
			Browser browser = Browser.LoggedIn();
			ShowReport(browser, "Pageviews per page");

			// Start and end on the same day must still include that day, so the range is
			// inclusive.
			SetDates(browser, "Pageviews per page", DateTime.Now, DateTime.Now);
			Assert.Equal(1, browser.Cell(page));

			SetDates(browser, "Pageviews per page", DateTime.Now.AddDays(-7), DateTime.Now.AddDays(-1));
			// Checks that the report was drawn, so the 0 below means no row and not an error page.
			Assert.Contains("Pageviews per page", browser.Html);
			Assert.Equal(0, browser.Cell(page));
		}
	}
}
