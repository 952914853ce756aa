/*
 * Static helpers that build HTML menu fragments as strings: link items in a div, opened in the
 * same window or a new one, and a bold heading with a small image. The full-menu builder returns
 * an empty string.
 */
namespace StatMentorNET 
{
	using System;

	public class MyGlobals
	{
		public MyGlobals()
		{
		}

		static public String IncnavGetMenu()
		{
			System.Text.StringBuilder sTemp = new System.Text.StringBuilder();

			return sTemp.ToString();
		}
		
		static public String IncnavInternalWriteMenuItem(String sRef, String sText)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.AppendFormat("<div><A class=MenyItem href=\"{0}\">{1}</A></div>", sRef, sText);
			return sb.ToString();
		}
		static public String IncnavInternalWriteMenuItemTargetBlank(String sRef, String sText)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.AppendFormat("<div><A class=MenyItem target=_blank href=\"{0}\">{1}</A></div>", sRef, sText);
			return sb.ToString();
		}

		/// <summary>
		/// The text comes before the reference here, which is the reverse of the link-item helpers.
		/// </summary>
		static public String IncnavInternalWriteRubrik (String sText, String sRef)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<div class=MenyRubrik><IMG alt=\"\" border=0 height=8 src=\"images/box.gif\" width=8>  ");
			
			// An empty reference skips both the opening and the closing anchor tag, so the heading
			// stays plain text.
			if (sRef != "")
				sb.AppendFormat("<a href = \"{0}\">",sRef);

			sb.AppendFormat("<b>{0}</b>", sText);

			if (sRef != "")
				sb.Append("</a>");

			sb.Append("</div>");

			return sb.ToString();
		}



	}
}
