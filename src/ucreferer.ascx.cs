namespace StatMentorNET 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public abstract class ucreferer : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataGrid oDataGrid;

		// properties
		public String StartString = "";
		public String EndString = "";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// View state is off because the grid is rebound on every load.
			oDataGrid.EnableViewState = false;
			
			BindGrid();
		}
		
		/// <summary>
		/// StartString and EndString must be set by the host page before Load, since they are read
		/// here.
		/// </summary>
		private void BindGrid()
		{
			MyDatabase myDb = new MyDatabase();
			oDataGrid.DataSource = myDb.GetReferer(StartString, EndString);
			oDataGrid.DataBind();
			((System.Data.IDataReader)oDataGrid.DataSource).Close();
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
