namespace StatMentorNET
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public abstract class ucgethtml : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
	
		/// <summary>
		/// Builds the snippet that other sites paste into their pages; it is shown in TextBox1 so
		/// it can be copied.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			String sTemp = "";

			sTemp += "<!------- Begin StatMentor code ------------->\n";
			sTemp += "<script language=\"JavaScript\"> \n";
			sTemp += "var now = new Date(); \n";
			// The timestamp is sent as ct so each page load requests a distinct URL and a cached
			// image does not skip the hit.
			sTemp += "var nIndex = now.getTime(); \n";
			sTemp += "document.write('<img height=1 width=1 border=0 src=\"');\n";
			String sImgUrl = "http://" + Request["SERVER_NAME"];
			// ApplicationPath begins with "/". An application at the site root has "/" alone, so the
			// path is appended only for virtual directories.
			if (Request.ApplicationPath.Length > 1)
				sImgUrl += Request.ApplicationPath;
			// The URL string ends with a quote that closes the JavaScript literal written by the
			// next line.
			sImgUrl += "/statmentorhit.aspx?p=garradex.example&page='";
			sTemp += "document.write('" + sImgUrl + ");\n";
			// Page and referer are escaped so their own ampersands and question marks cannot split
			// the query string.
			sTemp += "document.write(escape(self.location.href));\n";
			sTemp += "document.write('&referer=');\n";
			sTemp += "document.write(escape(document.referrer));\n";
			sTemp += "document.write('&ct=');\n";
			sTemp += "document.write(nIndex);\n";
			sTemp += "document.write('\">');\n";
			sTemp += "</script>\n";
			sTemp += "<noscript>\n";
			// The noscript image carries no parameters, so the hit page logs it as a visit with an
			// unknown page.
			sImgUrl = "http://" + Request["SERVER_NAME"];
			if (Request.ApplicationPath.Length > 1)
				sImgUrl += Request.ApplicationPath;
			sImgUrl += "/statmentorhit.aspx";
			sTemp += "<img height=0 width=0 src='" + sImgUrl + "'>\n";
			sTemp += "</noscript>\n";
			sTemp += "<!------- End StatMentor code ------------->\n";

			this.TextBox1.Text = sTemp;
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
