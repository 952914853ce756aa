/*
 * Admin page for the sitestoignore rows that ShouldLogReferer compares page prefixes against.
 * ViewState["Operation"] holds the grid mode (List, Add or Edit). BindGrid reloads the table to
 * suit the mode: all rows for List, or only the row being added or edited, shown as the grid's
 * first row in edit mode. Grid_ItemCreated adds Edit and Delete buttons to rows, and Add, Update
 * or Cancel buttons to the footer, depending on the mode. Each button handler sets the mode and
 * rebinds, and saves and deletes also remove the cached site list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace StatMentorNET
{
	/// <summary>
	/// Summary description for adminignore.
	/// </summary>
	public class adminignore : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblHeader;
		protected System.Web.UI.WebControls.DataGrid oDataGrid;

		/// <summary>
		/// Binds only when the mode is unset, as on the first request, or empty. On other postbacks
		/// the grid rebuilds its rows from view state, and that also fires Grid_ItemCreated, which
		/// recreates the dynamic buttons so their click events can still run.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["login"] == null)
				Response.Redirect("adminlogin.aspx");
			// Put user code to initialize the page here
			if (ViewState["Operation"] == null)
			{
				// On the first request EditItemIndex is -1, so the page starts in List mode.
				if (oDataGrid.EditItemIndex == -1)
					ViewState["Operation"] = "List";
				else
                    ViewState["Operation"] = "Edit";

				// Call bind dgrid
				BindGrid();
			}
			else if ((string)ViewState["Operation"] == "")
			{
                if (oDataGrid.EditItemIndex == -1)
					ViewState["Operation"] = "List";
				else
					ViewState["Operation"] = "Edit";

				// Call bind dgrid
				BindGrid();
			}		
		}

		/// <summary>
		/// After this runs, the next ShouldLogReferer call reloads the list from the database.
		/// </summary>
		private void ClearCache()
		{
			System.Web.Caching.Cache Cache = HttpRuntime.Cache;
			Cache.Remove("sitestoignore");
		}
		
		private void BindGrid()
		{
			// Call Database helper class to get connection string
            MyDatabase clsData = new MyDatabase() ;
 
			string connstr = clsData.GetConnectionString();

			// Create and Open Connection
			System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connstr);
			conn.Open();

			// Create Dataset and SQL string
			DataSet ds = new DataSet("zones");

			// Create string with Sql statement
			string strSql;

			string strSqlExt = "";

			// For Add and Edit, the query is limited to a single key. Add uses -1, which matches
			// no row unless one has that key. Edit takes the key of the row at EditItemIndex from
			// the DataKeys of the previous binding.
			if ((string)ViewState["Operation"] != "List")
			{
				strSqlExt = oDataGrid.DataKeyField + "=";
				if (oDataGrid.EditItemIndex == -1)
					strSqlExt += "-1";
				else
					strSqlExt += oDataGrid.DataKeys[oDataGrid.EditItemIndex].ToString();
			}

			strSql = "select * from sitestoignore";

			if (strSqlExt != "")
				strSql = strSql + " WHERE " + strSqlExt; 

			System.Data.OleDb.OleDbDataAdapter oDbDataAdap = new System.Data.OleDb.OleDbDataAdapter(strSql, conn);
			
			oDbDataAdap.Fill(ds, "zones");

			conn.Close();

			// The blank row with key -1 becomes row 0 in edit mode. btnUpdate_Click later reads -1
			// and chooses an insert instead of an update.
			if ((string)ViewState["Operation"] == "Add")
			{
				// Create a datarow and insert at pos 0
				DataRow rw = ds.Tables["zones"].NewRow();

				rw[oDataGrid.DataKeyField] = -1;

				ds.Tables["zones"].Rows.InsertAt(rw, 0);
			}

			// List mode shows every column and nothing in edit mode. Other modes hide every column
			// except the first and edit row 0, which is the only row loaded.
			if ((string)ViewState["Operation"] == "List")
			{
				for( int i=0; i < oDataGrid.Columns.Count; i++)
					oDataGrid.Columns[i].Visible = true;

				// property EditItemIndex
				oDataGrid.EditItemIndex = -1;
				oDataGrid.Columns[0].HeaderText = "Sites to ignore";
			}
			else
			{
				// Set visible = false on all cells except 1
				for (int i = 1; i < oDataGrid.Columns.Count; i++)
                  oDataGrid.Columns[i].Visible = false;
					
				// property EditItemIndex
				oDataGrid.EditItemIndex = 0;
				// Shows, for example, "Edit  sites to ignore" or "Add  sites to ignore".
				oDataGrid.Columns[0].HeaderText = (string)ViewState["Operation"] + "  sites to ignore";
				
			}
			
			// dgrid - bind
			oDataGrid.DataSource = ds;
			oDataGrid.DataBind();
		}
		
		/// <summary>
		/// Reads the key of the edited row. A key of -1 appends a new row; any other key updates
		/// the single row fetched for that key.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			int nKey = (int)oDataGrid.DataKeys[oDataGrid.EditItemIndex];

			string strSql;

			strSql = "select * from sitestoignore where " + oDataGrid.DataKeyField
				+ "=" + oDataGrid.DataKeys[oDataGrid.EditItemIndex].ToString();

			// open db
			MyDatabase clsData = new MyDatabase();
			string constr = clsData.GetConnectionString();
		
			System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(constr);
			conn.Open();

			System.Data.OleDb.OleDbDataAdapter oDbDataAdap = new System.Data.OleDb.OleDbDataAdapter(strSql, conn);

			DataSet ds = new DataSet();
			oDbDataAdap.Fill(ds, "hej");

			// get current row
			DataRow rw;

			// is this an update - or an insert?
			if (nKey == -1)
			{
				rw = ds.Tables["hej"].NewRow();
				ds.Tables["hej"].Rows.Add(rw);
			}
			else
            	rw = ds.Tables["hej"].Rows[0];
			

			// The command builder creates the insert and update statements from the select query,
			// and the update needs the key column that the query returns.
			System.Data.OleDb.OleDbCommandBuilder cmdBuilder = new System.Data.OleDb.OleDbCommandBuilder(oDbDataAdap);
			oDbDataAdap.UpdateCommand = cmdBuilder.GetUpdateCommand();
			oDbDataAdap.InsertCommand = cmdBuilder.GetInsertCommand();

			TextBox txt;
	
			// The new site text comes from the txtEditSite box in the row that is in edit mode.
			txt = (TextBox)oDataGrid.Items[oDataGrid.EditItemIndex].FindControl("txtEditSite");
			rw["site"] = txt.Text;

			// Writes only the changed row, using the insert or update command depending on that
			// row's state.
			oDbDataAdap.Update(ds, "hej");

			oDataGrid.EditItemIndex = -1;
			ViewState["Operation"] = "List";
			conn.Close();
			conn.Dispose();

			// rebind
			BindGrid();

	        // The cache is cleared after the new value is saved, so the next referer check sees
	        // it.
	        ClearCache();
		}
		
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			ViewState["Operation"] = "Add";
			BindGrid();
		}

		/// <summary>
		/// The button's NamingContainer is its grid row, whose ItemIndex becomes EditItemIndex.
		/// BindGrid uses that index to pick the key before it rebinds only that row.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
		    Button btn = (Button)sender;
			DataGridItem dgItem = (DataGridItem)btn.NamingContainer;
            oDataGrid.EditItemIndex = dgItem.ItemIndex;
			ViewState["Operation"] = "Edit";
			BindGrid();
		}

		/// <summary>
		/// Deletes by the key at the clicked row's index, returns to List mode, rebinds and clears
		/// the cached list.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			Button btn = (Button)sender;
			DataGridItem dgItem = (DataGridItem)btn.NamingContainer;
		
			int nIndex = dgItem.ItemIndex;

			int nKey = (int)oDataGrid.DataKeys[nIndex];

			// Call Database helper class to get connection string
			MyDatabase db = new MyDatabase();
			string connstr = db.GetConnectionString();
		
			// New Connection
			System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connstr);

			// New command
			System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
		
			// Open connection
			conn.Open();

            cmd.CommandText = "delete from sitestoignore where " + oDataGrid.DataKeyField 
				+ "=" + nKey.ToString();
				
			cmd.ExecuteNonQuery();
			
			conn.Close();


			ViewState["Operation"] = "List";
			
			// rebind
			BindGrid();

            ClearCache();
		}

		/// <summary>
		/// Runs for every grid item, both on binding and when rows are rebuilt from view state on
		/// postback. The footer gets an Add button in List mode or when the mode is empty, and
		/// Update and Cancel buttons otherwise. Normal rows get Edit and Delete buttons only in
		/// List mode.
		/// </summary>
		private void Grid_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// We're only interested in specific rows
			switch (e.Item.ItemType)
			{
				case ListItemType.Footer :

					if ((string)ViewState["Operation"] == "")
                    {
						Button btn = new Button();
						btn.CssClass = "Button"; 
						btn.Text = "New site to ignore";
						btn.Click +=new System.EventHandler(btnAdd_Click);
						btn.Visible = true;
						e.Item.Cells[0].Controls.Add(btn);
					}
					else if ((string)ViewState["Operation"] == "List")
					{
						Button btn = new Button();
						btn.CssClass = "Button"; 
						btn.Text = "New site to ignore";
						btn.Click +=new System.EventHandler(btnAdd_Click);
						btn.Visible = true;
						e.Item.Cells[0].Controls.Add(btn);
					}
					else
					{
						Button btn = new Button();
						btn.CssClass = "Button"; 
						btn.Text = "Update";
						btn.Click +=new System.EventHandler(btnUpdate_Click);
						btn.Visible = true;
						e.Item.Cells[0].Controls.Add(btn);
					
						// cancel button
						btn = new Button();
						btn.CssClass = "Button"; 
						btn.Text = "Cancel";
						btn.Click +=new System.EventHandler(btnCancel_Click);
						// Cancel skips validation, so the edit can be dropped even when the input
						// is not valid.
						btn.CausesValidation = false;
						btn.Visible = true;
						e.Item.Cells[0].Controls.Add(btn);
					}
					oDataGrid.ShowFooter = true;
					break;

				case ListItemType.Pager :
				{
					break;
				}
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
				{
					// Normal rows
					if ((string)ViewState["Operation"] == "List")
					{
						// modify button
						Button btn = new Button();
						btn.CssClass = "Button"; 
						btn.Text = "Edit";
						btn.Visible = true;
				
						btn.Click +=new System.EventHandler(btnEdit_Click);
						// Edit goes in the second-to-last column and Delete in the last, so those
						// two columns must exist in the grid.
						e.Item.Cells[oDataGrid.Columns.Count-2].Controls.Add(btn);

						// delete button
						btn = new Button();
						btn.CssClass = "Button"; 
						btn.Text = "Delete";
						btn.Visible = true;
				
						btn.Click +=new System.EventHandler(btnDelete_Click);
					
						// When the browser's confirm box returns false, the click is cancelled and
						// no postback is sent.
						btn.Attributes.Add("onclick", "return confirm('Are you sure you want to delete this site to ignore?');");
						e.Item.Cells[oDataGrid.Columns.Count-1].Controls.Add(btn);
					}
					break;
				}
			} // switch
		} // grid
		

		/// <summary>
		/// Leaves edit mode without saving and reloads every row.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			oDataGrid.EditItemIndex = -1;
			ViewState["Operation"] = "List";

			// Call bind dgrid
			BindGrid();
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
			this.oDataGrid.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.Grid_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
