/*
 * Admin report page that first checks the session login flag, then keeps the chosen date range in
 * ViewState as two yyyy-MM-dd strings. On the first request the range covers the last seven days
 * up to today. Pressing the date button turns the start and end drop-downs back into those
 * strings. The report name picked in the list box selects a user control, which receives the range
 * and is added to the content placeholder. The public Get* methods build the year, month, day and
 * report lists on first use and convert the stored range back into list indexes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace StatMentorNET
{
	/// <summary>
	/// Summary description for admin.
	/// </summary>
	public class admin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblHeader;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlYearStart;
		protected System.Web.UI.WebControls.DropDownList ddlMonthStart;
		protected System.Web.UI.WebControls.DropDownList ddlDayStart;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlYearEnd;
		protected System.Web.UI.WebControls.DropDownList ddlMonthEnd;
		protected System.Web.UI.WebControls.DropDownList ddlDayEnd;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ListBox lbReport;
		protected System.Web.UI.WebControls.Button btnStartEnd;
		protected System.Web.UI.WebControls.PlaceHolder m_Content;
		/// <summary>
		/// These lists are filled on the first call to the matching Get* method. They belong to the
		/// page instance, so each request builds them again.
		/// </summary>
		private System.Collections.ArrayList m_ReportArray;
		private System.Collections.ArrayList m_YearArray;
		private System.Collections.ArrayList m_DayArray;
		private System.Collections.ArrayList m_MonthArray;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button btnIgnore;

	private void Page_Load(object sender, System.EventArgs e)
		{
			// The login page sets this flag. Response.Redirect(string) ends the response, so no
			// code below runs for a visitor who is not logged in.
			if (Session["login"] == null)
				Response.Redirect("adminlogin.aspx");
			// Put user code to initialize the page here

			if (!IsPostBack)
			{
				// The start is seven days before now; adding seven days back gives today as the
				// end.
				DateTime dt = DateTime.Now;
				dt = dt.AddDays(-7);

				string sStartDate = dt.ToString("yyyy-MM-dd");

				dt = dt.AddDays(7);
				string sEndDate = dt.ToString("yyyy-MM-dd");

				ViewState["startdate"] = sStartDate;
				ViewState["enddate"] = sEndDate;
				
				lblHeader.Text = "StatMentor";

				// Binding happens only on the first request, so postbacks keep the user's
				// selections.
				DataBind();
			}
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
			this.btnStartEnd.Click += new System.EventHandler(this.btnStartEnd_Click);
			this.lbReport.SelectedIndexChanged += new System.EventHandler(this.lbReport_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		/// <summary>
		/// Returns the zero-based position of a month name, or 0 (January) when the name is not
		/// found. It calls GetMonths first so the list exists.
		/// </summary>
		private int GetMonthIndex( string strName)
		{
			GetMonths();

			for( int i=0; i < m_MonthArray.Count; i++)
			{
				string strMonthName = (string)m_MonthArray[i];

				if( strMonthName == strName)
					return i;
			}

			return 0;
		}
		
		/// <summary>
		/// Rebuilds both dates as zero-padded yyyy-MM-dd strings. For example, month "March" gives
		/// index 2, plus one is 3, so "03"; day "7" gives "07".
		/// </summary>
		private void btnStartEnd_Click(object sender, System.EventArgs e)
		{
			// create end date string

			string strEndDate = "";
			strEndDate = System.String.Concat(strEndDate, ddlYearEnd.SelectedItem.Value, "-");
			int ind = GetMonthIndex(ddlMonthEnd.SelectedItem.Value);
			ind++;
			if( ind < 10)
				strEndDate += "0";

			strEndDate = System.String.Concat( strEndDate, (ind.ToString()), "-");

			if( ddlDayEnd.SelectedItem.Value.Length == 1)
				strEndDate += "0";

			strEndDate += ddlDayEnd.SelectedItem.Value;

			// create start date string
			string strStartDate = "";
			strStartDate = System.String.Concat(strStartDate, ddlYearStart.SelectedItem.Value, "-");
			ind = GetMonthIndex(ddlMonthStart.SelectedItem.Value);
			ind++;
			if( ind < 10)
				strStartDate += "0";

			strStartDate = System.String.Concat( strStartDate, (ind.ToString()), "-");

			if( ddlDayStart.SelectedItem.Value.Length == 1)
				strStartDate += "0";

			strStartDate += ddlDayStart.SelectedItem.Value;

			// Both strings have fixed width, so comparing them as text follows calendar order. An
			// end date equal to the start is accepted.
			int ret = strEndDate.CompareTo(strStartDate);

			// When the range is reversed, ViewState is left untouched, so the previous range stays
			// in effect.
			if( ret >= 0)
			{
				ViewState["startdate"] = strStartDate;
				ViewState["enddate"] = strEndDate;

				// reload a report
				if(this.lbReport.SelectedIndex < 0)
					lblHeader.Text = "Select a report to the left";
				else
					CreateReport( lbReport.SelectedItem.Value);

			}
			else
				lblHeader.Text = "Error setting date. Resetting";
	
		}

		/// <summary>
		/// Takes characters 8 and 9 of the stored date and subtracts one to get an index into
		/// GetDays; for example, "07" gives 6.
		/// </summary>
		public int GetDay( string strStartOrEnd)
		{
			string strTemp;

			if( strStartOrEnd == "start")
				strTemp = (string)ViewState["startdate"];
			else
				strTemp = (string)ViewState["enddate"];
	

			strTemp = strTemp.Substring( 8, 2);
			return Convert.ToInt16(strTemp) - 1;
			
		}
		

		/// <summary>
		/// Takes characters 5 and 6 of the stored date; "03" gives 2, which indexes GetMonths.
		/// </summary>
		public int GetMonth( string strStartOrEnd)
		{
			string strTemp;

			if( strStartOrEnd == "start")
				strTemp = (string)ViewState["startdate"];
			else
				strTemp = (string)ViewState["enddate"];
	

			strTemp = strTemp.Substring( 5, 2);
			return Convert.ToInt16(strTemp) - 1;
			
		}

		public int GetYear( string strStartOrEnd)
		{
			string strTemp;

			if( strStartOrEnd == "start")
				strTemp = (string)ViewState["startdate"];
			else
				strTemp = (string)ViewState["enddate"];
	

			strTemp = strTemp.Substring( 0, 4);
			// The result is an offset from m_nStartYear and indexes GetYears. A year before the
			// start year gives a negative value.
			return Convert.ToInt16(strTemp)-m_nStartYear;

		}

		/// <summary>
		/// Holds the strings "1" to "31" for every month, so day d sits at index d - 1, as GetDay
		/// expects.
		/// </summary>
		public ICollection GetDays()
		{
			if( m_DayArray == null)
			{
				m_DayArray = new ArrayList();

				for( int i=1; i < 32; i++)
					m_DayArray.Add(i.ToString());
			}
			return m_DayArray;
		}
		
		/// <summary>
		/// Position i holds the year m_nStartYear + i, which is the offset GetYear returns.
		/// </summary>
		public ICollection GetYears()
		{
			if( m_YearArray == null)
			{
				m_YearArray = new ArrayList();

				// Only three years are offered: m_nStartYear and the two after it.
				for( int i=m_nStartYear; i < m_nStartYear+3; i++)
					m_YearArray.Add(i.ToString());
			}
			return m_YearArray;
		}
		

		/// <summary>
		/// The list order makes index + 1 equal the month number, which btnStartEnd_Click and
		/// GetMonth rely on.
		/// </summary>
		public ICollection GetMonths()
		{
			if( m_MonthArray == null)
			{
				m_MonthArray = new ArrayList();
				m_MonthArray.Add("January");
				m_MonthArray.Add("February");
				m_MonthArray.Add("March");
				m_MonthArray.Add("April");
				m_MonthArray.Add("May");
				m_MonthArray.Add("June");
				m_MonthArray.Add("July");
				m_MonthArray.Add("August");
				m_MonthArray.Add("September");
				m_MonthArray.Add("October");
				m_MonthArray.Add("November");
				m_MonthArray.Add("December");
			}

			return m_MonthArray;
		}

		/// <summary>
		/// These names must match the case labels in CreateReport exactly; a name with no matching
		/// case adds no control.
		/// </summary>
		public ICollection GetReports()
		{
			if( m_ReportArray == null)
			{
				m_ReportArray = new ArrayList();
				m_ReportArray.Add("Visitors");
				m_ReportArray.Add("Pageviews per page");
				m_ReportArray.Add("Pageviews per date");
				m_ReportArray.Add("Referers");
			}
			return m_ReportArray;
		}
			
		// The three years offered end with this one.
		private int m_nStartYear = DateTime.Now.Year - 2;
		

		/// <summary>
		/// Loads the user control for the report, passes it the ViewState range and adds it to
		/// m_Content. The control is added during an event, so it appears only in the current
		/// response.
		/// </summary>
		private void CreateReport( string sRep)
		{
            ucvisitors uc1;
			ucpvperpage uc3;
			ucpvperdate uc4;
			ucreferer uc5;

			// header 
			lblHeader.Text = sRep;

			switch( sRep)
			{
				case "Visitors":
			       uc1 = (ucvisitors)LoadControl("ucvisitors.ascx");
					uc1.StartString = (string)ViewState["startdate"];
					uc1.EndString = (string)ViewState["enddate"];
					
					m_Content.Controls.Add(uc1);

					break;

				case "Pageviews per page":
					uc3 = (ucpvperpage)LoadControl("ucpvperpage.ascx");
					uc3.StartString = (string)ViewState["startdate"];
					uc3.EndString = (string)ViewState["enddate"];

					m_Content.Controls.Add(uc3);

					break;

				case "Pageviews per date":
					uc4 = (ucpvperdate)LoadControl("ucpvperdate.ascx");
					uc4.StartString = (string)ViewState["startdate"];
					uc4.EndString = (string)ViewState["enddate"];

					m_Content.Controls.Add(uc4);

					break;

				case "Referers":
					uc5 = (ucreferer)LoadControl("ucreferer.ascx");
					uc5.StartString = (string)ViewState["startdate"];
					uc5.EndString = (string)ViewState["enddate"];

					m_Content.Controls.Add(uc5);

					break;
			}
		}
		

		/// <summary>
		/// Does nothing when the change leaves no item selected.
		/// </summary>
		private void lbReport_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListBox lb = (ListBox)sender;
			if( lb.SelectedIndex < 0)
				return;	
			
			CreateReport( lb.SelectedItem.Value);
		}

		/// <summary>
		/// Shows the HTML generation control, which is not given a date range.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			lblHeader.Text = "Generate HTML";
			ucgethtml uc6;

			uc6 = (ucgethtml)LoadControl("ucgethtml.ascx");
			m_Content.Controls.Add(uc6);
		}

		private void btnIgnore_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("adminignore.aspx");
			Response.End();
		}

	}
}
