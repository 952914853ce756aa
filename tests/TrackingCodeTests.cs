/*
 * Reads the tracking code from the first textarea on the admin page after Generate HTML, on the
 * front page and on a page under a sub path. The snippet is HTML-decoded first, so it is checked
 * as text a user would copy.
 */
using System.Net;
using Xunit;

namespace StatMentorNET.Tests
{
	public class TrackingCodeTests
	{
		private const string HitUrl = "http://localhost/statmentorhit.aspx?p=garradex.example&page=";

		private static string TextArea(string html)
		{
			// Only the first textarea on the page is read.
			int start = html.IndexOf("<textarea");
			return WebUtility.HtmlDecode(html.Substring(start, html.IndexOf("</textarea>") - start));
		}

		[Fact]
		public void GenerateHtmlShowsTheTrackingCode()
		{
			Browser browser = Browser.LoggedIn();
			browser.Post("Button1", "Generate HTML");

			Assert.Contains(HitUrl, TextArea(browser.Html));
			Assert.Contains("<img height=0 width=0 src='http://localhost/statmentorhit.aspx'>", TextArea(browser.Html));
		}

		[Fact]
		public void FrontPageShowsTheTrackingCodeAndLinksToLogin()
		{
			Browser browser = new Browser();
			browser.Get("");

			Assert.Contains(HitUrl, TextArea(browser.Html));
			Assert.Contains("href=\"adminlogin.aspx\"", browser.Html);
		}

		[Fact]
		public void TrackingCodeInAVirtualDirectoryNamesItsPath()
		{
			Browser browser = new Browser();
			browser.Get("stat/WebForm1.aspx");

			// Served from under stat/, the snippet must point at the hit page in that same path.
			Assert.Contains("http://localhost/stat/statmentorhit.aspx?p=garradex.example&page=", TextArea(browser.Html));
			Assert.Contains("src='http://localhost/stat/statmentorhit.aspx'", TextArea(browser.Html));
		}
	}
}
