/*
 * Edits the ignore list on adminignore.aspx through its grid postbacks, then sends hits to check
 * which referers are counted. The grid gives its controls generated names, so the helpers read
 * button and field names from the last page before posting. Each site gets a Guid, and tests that
 * add one delete it again.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace StatMentorNET.Tests
{
	public class IgnoreTests
	{
		private static Browser IgnorePage()
		{
			Browser browser = Browser.LoggedIn();
			browser.Get("adminignore.aspx");
			return browser;
		}

		private static string Grid(Browser browser)
		{
			// Singleline lets the dot span line breaks, and the greedy match runs from the first
			// table to the last.
			return Regex.Match(browser.Html, "<table.*</table>", RegexOptions.Singleline).Value;
		}

		/// <summary>
		/// Types the site into the field of Add or Edit mode and presses Update.
		/// </summary>
		private static void Update(Browser browser, string site)
		{
			// The field's name has a generated prefix, so it is matched by its ending.
			string field = Regex.Match(browser.Html, "name=\"([^\"]*txtEditSite)\"").Groups[1].Value;
			// An empty "after" text searches from the start of the page, since IndexOf("") is 0.
			browser.Post(field, site, browser.Button("", "Update"), "Update");
		}

		private static void Add(Browser browser, string site)
		{
			browser.Post(browser.Button("", "New site to ignore"), "New site to ignore");
			Update(browser, site);
			Assert.Contains("<td>" + site + "</td>", browser.Html);
		}

		private static void Delete(Browser browser, string site)
		{
			// Searching after the site's cell picks the first Delete button after it, which is
			// that row's.
			browser.Post(browser.Button("<td>" + site + "</td>", "Delete"), "Delete");
			Assert.DoesNotContain("<td>" + site + "</td>", browser.Html);
		}

		/// <summary>
		/// Hits a new page from the referer; gives what that added to the visits and the referer.
		/// </summary>
		private static long[] HitFrom(string referer)
		{
			string page = "http://page.example/" + Guid.NewGuid();
			long visits = Site.Scalar(Site.Visits, null);
			long referers = Site.Scalar(Site.Referers, referer);
			Site.Hit(page, referer);
			// The page view is counted even when the referer is ignored.
			Assert.Equal(1, Site.Scalar(Site.PageViews, page));
			// Returns the change in visits first, then the change for the referer.
			return new long[] { Site.Scalar(Site.Visits, null) - visits, Site.Scalar(Site.Referers, referer) - referers };
		}

		[Fact]
		public void RefererStartingWithSiteInAnyCaseIsNotCounted()
		{
			string site = "http://ignored" + Guid.NewGuid().ToString("N") + ".example";
			Browser browser = IgnorePage();
			Add(browser, site);

			// An upper-case referer with a path still gives 0 and 0, so the prefix match ignores
			// case.
			Assert.Equal(new long[] { 0, 0 }, HitFrom(site.ToUpper() + "/from"));
			// One character short, the referer no longer starts with the site and is counted.
			Assert.Equal(new long[] { 1, 1 }, HitFrom(site.Substring(0, site.Length - 1)));

			Delete(browser, site);
			// Once the site is deleted, its referers count again.
			Assert.Equal(new long[] { 1, 1 }, HitFrom(site + "/again"));
		}

		[Fact]
		public void EditedSiteLetsTheOldRefererCount()
		{
			string site = "http://old" + Guid.NewGuid().ToString("N") + ".example";
			string edited = site.Replace("http://old", "http://new");
			Browser browser = IgnorePage();
			Add(browser, site);

			browser.Post(browser.Button("<td>" + site + "</td>", "Edit"), "Edit");
			Update(browser, edited);

			Assert.Contains("<td>" + edited + "</td>", browser.Html);
			Assert.DoesNotContain("<td>" + site + "</td>", browser.Html);
			// Only the edited name is ignored after Update, so the old one counts.
			Assert.Equal(new long[] { 1, 1 }, HitFrom(site + "/from"));
			Assert.Equal(new long[] { 0, 0 }, HitFrom(edited + "/from"));
			Delete(browser, edited);
		}

		[Fact]
		public void CancelInAddModeLeavesTheList()
		{
			Browser browser = IgnorePage();
			string before = Grid(browser);

			browser.Post(browser.Button("", "New site to ignore"), "New site to ignore");
			Assert.Contains("txtEditSite", browser.Html);
			browser.Post(browser.Button("", "Cancel"), "Cancel");

			// Cancel must leave the grid's HTML exactly as before.
			Assert.Equal(before, Grid(browser));
		}
	}
}
