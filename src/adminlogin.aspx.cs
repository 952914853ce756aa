using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace StatMentorNET
{
	/// <summary>
	/// Summary description for adminlogin.
	/// </summary>
	public class adminlogin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblHeader;

	private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Both fields must equal the app settings exactly, case included. On success the session
		/// flag checked by the admin pages is set; on a mismatch the page simply redisplays.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string strUserName = ConfigurationSettings.AppSettings["StatMentorUserName"];
			string strPassword = ConfigurationSettings.AppSettings["StatMentorPassword"];
	
            if (strUserName == TextBox1.Text && strPassword == TextBox2.Text)
				{
				Session["login"] = 1;
				Response.Redirect("admin.aspx");
			}
		}
	}
}
