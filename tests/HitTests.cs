/*
 * Sends hits to the hit page and checks the image it returns and the rows for today in the
 * database. Visits are checked as a change from before because all tests share today's visitor
 * row. Pages and referers carry a Guid, so their totals can be checked directly.
 */
using System;
using Xunit;

namespace StatMentorNET.Tests
{
	public class HitTests
	{
		/// <summary>
		/// Counts rows rather than summing them, to show a second hit adds to the existing row.
		/// </summary>
		private const string PageRows = "select count(*) from pageview where datum=@datum and page=@page";
		private const string RefererRows = "select count(*) from referer where datum=@datum and page=@page";

		[Fact]
		public void HitCountsVisitPageAndRefererAndAddsToTodaysRows()
		{
			string page = "http://counted.example/" + Guid.NewGuid();
			string referer = "http://from.example/" + Guid.NewGuid();
			long visits = Site.Scalar(Site.Visits, null);

			byte[] gif = Site.Hit(page, referer);

			// A GIF starts with "GIF"; width and height are the little-endian 16-bit values at
			// bytes 6 and 8, here 1 by 1.
			Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(gif, 0, 3));
			Assert.Equal(1, BitConverter.ToInt16(gif, 6));
			Assert.Equal(1, BitConverter.ToInt16(gif, 8));
			Assert.Equal(visits + 1, Site.Scalar(Site.Visits, null));
			Assert.Equal(1, Site.Scalar(Site.PageViews, page));
			Assert.Equal(1, Site.Scalar(Site.Referers, referer));

			Site.Hit(page, referer);

			Assert.Equal(visits + 2, Site.Scalar(Site.Visits, null));
			Assert.Equal(2, Site.Scalar(Site.PageViews, page));
			Assert.Equal(2, Site.Scalar(Site.Referers, referer));
			// Two hits give a sum of 2 but still one row for the day.
			Assert.Equal(1, Site.Scalar(PageRows, page));
			Assert.Equal(1, Site.Scalar(RefererRows, referer));
		}

		[Fact]
		public void HitWithoutParametersCountsVisitAndUnknownPage()
		{
			// The page name stored when the hit has no page parameter.
			string unknown = "unknown - user does not support JavaScript";
			long visits = Site.Scalar(Site.Visits, null);
			long views = Site.Scalar(Site.PageViews, unknown);

			Site.Hit("");

			Assert.Equal(visits + 1, Site.Scalar(Site.Visits, null));
			Assert.Equal(views + 1, Site.Scalar(Site.PageViews, unknown));
		}
	}
}
