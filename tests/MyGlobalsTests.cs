/*
 * Calls the static HTML builders of MyGlobals directly and compares exact strings, so any change
 * in spacing, case or attribute order fails them.
 */
using Xunit;

namespace StatMentorNET.Tests
{
	public class MyGlobalsTests
	{
		[Fact]
		public void HeadingWithoutLinkIsPlainBoldText()
		{
			// With an empty link the heading is bold text only, after two spaces that follow the
			// image.
			Assert.Equal("<div class=MenyRubrik><IMG alt=\"\" border=0 height=8 src=\"images/box.gif\" width=8>  <b>Reports</b></div>",
				MyGlobals.IncnavInternalWriteRubrik("Reports", ""));
		}

		[Fact]
		public void HeadingWithLinkIsWrappedInIt()
		{
			Assert.Equal("<div class=MenyRubrik><IMG alt=\"\" border=0 height=8 src=\"images/box.gif\" width=8>  <a href = \"admin.aspx\"><b>Reports</b></a></div>",
				MyGlobals.IncnavInternalWriteRubrik("Reports", "admin.aspx"));
		}

		[Fact]
		public void MenuItemsLinkTheirText()
		{
			// The target _blank version differs only by the target attribute before href.
			Assert.Equal("<div><A class=MenyItem href=\"admin.aspx\">Admin</A></div>",
				MyGlobals.IncnavInternalWriteMenuItem("admin.aspx", "Admin"));
			Assert.Equal("<div><A class=MenyItem target=_blank href=\"admin.aspx\">Admin</A></div>",
				MyGlobals.IncnavInternalWriteMenuItemTargetBlank("admin.aspx", "Admin"));
		}
	}
}
