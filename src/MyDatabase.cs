/*
 * Records daily visit, page-view and referer counts in an OLE DB database and reads them back as
 * totals over a date range. Every method opens its own connection, using the string from the
 * application settings. The logging methods keep one row per day, or per day and page: they first
 * count the matching rows, then either insert a row with a count of 1 or add one to the existing
 * count. The report methods return open readers whose connection closes when the caller closes the
 * reader, and ShouldLogReferer checks a page against a list of site prefixes cached for the whole
 * process.
 */
using System;
using System.Data;
using System.Web;
using System.Configuration;

namespace StatMentorNET
{
	/// <summary>
	/// Summary description for MyDatabase.
	/// </summary>
	public class MyDatabase 
	{
		public MyDatabase()
		{
		}

		/// <summary>
		/// Returns false when sPage starts with any stored site, ignoring case, and true otherwise,
		/// including when the table is empty. For example, site "ab" and page "ABcd" give the
		/// prefix "AB", which equals "AB", so the result is false.
		/// </summary>
		public bool ShouldLogReferer(System.Web.UI.Page pg, string sPage)
		{
			System.Data.DataView dv;
			
			// Hämta info från cache
			System.Web.Caching.Cache cache = System.Web.HttpRuntime.Cache;
			
			// The list is shared through HttpRuntime.Cache under the key "sitestoignore", so the
			// database is read only when that entry is missing. adminignore removes the entry
			// after each change, which forces a reload here.
			dv = (DataView)cache["sitestoignore"];
			
			// Fyll datasetet med data från databasen
			if( dv == null)
			{
				System.Data.OleDb.OleDbConnection conn;
				conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
				conn.Open();
				DataSet ds = new DataSet();
				try
				{
					System.Data.OleDb.OleDbDataAdapter odbDa = new System.Data.OleDb.OleDbDataAdapter("select * from sitestoignore", conn);
					
					odbDa.Fill(ds, "sitestoignore");
				}
				finally
				{
					// Runs even when Fill throws, so an open connection is not left behind by a
					// failed query.
					conn.Close();
				}
				
				// lägg upp i cacheminnet sedan
				dv = new DataView(ds.Tables["sitestoignore"]);
			
				// Spara datasetet i cache
				cache["sitestoignore"] = dv;
			}

			for( int i = 0; i < dv.Table.Rows.Count; i++)
            {
				DataRow rw = dv.Table.Rows[i];

				// Each site value must be a non-null string, because the cast throws for a
				// database null.
				string sSite = (string)rw["site"];

				// A page shorter than the site cannot start with it, and this check also keeps the
				// Substring call within range.
				if( sPage.Length >= sSite.Length)
				{
					string sPageStart = sPage.Substring(0, sSite.Length);

					sPageStart = sPageStart.ToUpper();
					sSite = sSite.ToUpper();

					// Both sides are upper-cased first, so a result of 0 means the page begins
					// with the site regardless of case.
					int ret = sSite.CompareTo(sPageStart);

					if( ret == 0)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Adds one to today's visitor count, creating today's row with a count of 1 when none
		/// exists. The key is the local date written as ten characters in yyyy-MM-dd form, which
		/// exactly fills the VarChar(10) parameter.
		/// </summary>
		public void LogVisit()
		{
			// deal with DB
			System.Data.OleDb.OleDbConnection conn;
		
			conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
			conn.Open();

			try
			{
				System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
			
				// check if we have an entry for today
				cmd.CommandText = "select count(*) from visitor where datum=?";
				cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
				int rows = (int)cmd.ExecuteScalar();

				// A new command is created so the parameter added for the count does not carry
				// over. OLE DB binds the ? placeholders by position, so the insert and update each
				// need exactly their own parameters, in order.
				cmd = conn.CreateCommand();

				if( rows == 0)
				{
					cmd.CommandText = "insert into visitor(datum,antal) values(?,?)";
					cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
					cmd.Parameters.Add("@antal", System.Data.OleDb.OleDbType.Integer).Value = 1;
				}
				else
				{
					cmd.CommandText = "update visitor set antal=antal+1 where datum = ?";
					cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
				}

				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Sums referer counts per page for dates from sStart to sEnd, both inclusive. The dates
		/// are compared as text, so the bounds must use the same yyyy-MM-dd form that the logging
		/// methods write. max(fldAuto) gives each group one key value.
		/// </summary>
		public IDataReader GetReferer(string sStart, string sEnd)
		{
			// deal with DB
			System.Data.OleDb.OleDbConnection conn;
		
			conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
			conn.Open();

			System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
			
			cmd.CommandText = "select max(fldAuto) as fldAuto,page,sum(antal) as antal from referer where datum>=? and datum <=? group by page order by page";
			cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = sStart;
			cmd.Parameters.Add("@datum2", System.Data.OleDb.OleDbType.VarChar, 10).Value = sEnd;

			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Same range rules as GetReferer, but sums the visitor counts per date, in date order.
		/// </summary>
		public IDataReader GetVisitors(string sStart, string sEnd)
		{
			// deal with DB
			System.Data.OleDb.OleDbConnection conn;
		
			conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
			conn.Open();

			System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();

			cmd.CommandText = "select max(fldAuto) as fldAuto,datum,sum(antal) as visitors from visitor where datum>=? and datum <=? group by datum order by datum";
			cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = sStart;
			cmd.Parameters.Add("@datum2", System.Data.OleDb.OleDbType.VarChar, 10).Value = sEnd;

			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Sums page-view counts per date over the range. GetPvPerPage sums the same rows per page
		/// instead.
		/// </summary>
		public IDataReader GetPvPerDate(string sStart, string sEnd)
		{
			// deal with DB
			System.Data.OleDb.OleDbConnection conn;
		
			conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
			conn.Open();

			System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
			
			cmd.CommandText = "select max(fldAuto) as fldAuto,datum,sum(antal) as pageviews from pageview where datum>=? and datum <=? group by datum order by datum";
			cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = sStart;
			cmd.Parameters.Add("@datum2", System.Data.OleDb.OleDbType.VarChar, 10).Value = sEnd;

			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}

		public IDataReader GetPvPerPage(string sStart, string sEnd)
		{
			// deal with DB
			System.Data.OleDb.OleDbConnection conn;
		
			conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
			conn.Open();

			System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
			
			cmd.CommandText = "select max(fldAuto) as fldAuto,page,sum(antal) as pageviews from pageview where datum>=? and datum <=? group by page order by page";
			cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = sStart;
			cmd.Parameters.Add("@datum2", System.Data.OleDb.OleDbType.VarChar, 10).Value = sEnd;

			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Same count-then-insert-or-update pattern as LogVisit, but keyed on both today's date and
		/// the page, so each referring page gets its own daily row.
		/// </summary>
		public void LogReferer(string sPage)
		{
			// deal with DB
			System.Data.OleDb.OleDbConnection conn;
		
			conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
			conn.Open();

			try
			{
				System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
			
				// Are to page views in the same day - if so, then use
				// that record and add a new if not
				cmd.CommandText = "select count(*) from referer where datum=? and page=?";
				cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
				cmd.Parameters.Add("@page", System.Data.OleDb.OleDbType.VarChar, 255).Value = sPage;
			
				int rows = (int)cmd.ExecuteScalar();

				cmd = conn.CreateCommand();

				if( rows == 0)
				{
					cmd.CommandText = "insert into referer(datum,page,antal) values(?,?,?)";
					cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
					cmd.Parameters.Add("@page", System.Data.OleDb.OleDbType.VarChar, 255).Value = sPage;
					cmd.Parameters.Add("@antal", System.Data.OleDb.OleDbType.Integer).Value = 1;
				}
				else
				{
					cmd.CommandText = "update referer set antal=antal+1 where datum = ? and page=?";
					cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
					cmd.Parameters.Add("@page", System.Data.OleDb.OleDbType.VarChar, 255).Value = sPage;
				}

				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}

		}

		/// <summary>
		/// Keeps one page-view row per day and page, keyed the same way as LogReferer.
		/// </summary>
		public void LogPageView(string sPage)
		{
			// deal with DB
			System.Data.OleDb.OleDbConnection conn;
		
			conn = new System.Data.OleDb.OleDbConnection(GetConnectionString());
			conn.Open();

			try
			{
				System.Data.OleDb.OleDbCommand cmd = conn.CreateCommand();
			
				// Are to page views in the same day - if so, then use
				// that record and add a new if not
				cmd.CommandText = "select count(*) from pageview where datum=? and page=?";
				cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
				cmd.Parameters.Add("@page", System.Data.OleDb.OleDbType.VarChar, 255).Value = sPage;
				int rows = (int)cmd.ExecuteScalar();

				cmd = conn.CreateCommand();

				if( rows == 0)
				{
					cmd.CommandText = "insert into pageview(datum,page,antal) values(?,?,?)";
					cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
					cmd.Parameters.Add("@page", System.Data.OleDb.OleDbType.VarChar, 255).Value = sPage;
					cmd.Parameters.Add("@antal", System.Data.OleDb.OleDbType.Integer).Value = 1;
				}
				else
				{
					cmd.CommandText = "update pageview set antal=antal+1 where datum = ? and page=?";
					cmd.Parameters.Add("@datum", System.Data.OleDb.OleDbType.VarChar, 10).Value = DateTime.Now.ToString("yyyy-MM-dd");
					cmd.Parameters.Add("@page", System.Data.OleDb.OleDbType.VarChar, 255).Value = sPage;
				}

				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Every method in this class reads its connection string through this call.
		/// </summary>
		public string GetConnectionString()
		{
			return ConfigurationSettings.AppSettings["StatMentorConnString"];
		}

	}
}
