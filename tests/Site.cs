using System;
using System.IO;
using System.Net;
using System.Xml;
using MySqlConnector;
using Xunit;

// The tests share the site and today's visitor row, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StatMentorNET.Tests
{
	/// <summary>
	/// The site that ./start.sh runs, and its database.
	/// </summary>
	public static class Site
	{
		public const string Root = "http://localhost/";

		public const string Visits = "select coalesce(sum(antal),0) from visitor where datum=@datum";
		public const string PageViews = "select coalesce(sum(antal),0) from pageview where datum=@datum and page=@page";
		public const string Referers = "select coalesce(sum(antal),0) from referer where datum=@datum and page=@page";

		public static string Today
		{
			get { return DateTime.Now.ToString("yyyy-MM-dd"); }
		}

		public static byte[] Hit(string query)
		{
			using (WebClient client = new WebClient())
			{
				return client.DownloadData(Root + "statmentorhit.aspx" + query);
			}
		}

		public static byte[] Hit(string page, string referer)
		{
			return Hit("?page=" + Uri.EscapeDataString(page) + "&referer=" + Uri.EscapeDataString(referer));
		}

		/// <summary>
		/// Runs a query that names today as @datum and the page as @page.
		/// </summary>
		public static long Scalar(string sql, string page)
		{
			using (MySqlConnection conn = new MySqlConnection(Setting("StatMentorConnString")))
			{
				conn.Open();
				MySqlCommand cmd = conn.CreateCommand();
				cmd.CommandText = sql;
				cmd.Parameters.AddWithValue("@datum", Today);
				cmd.Parameters.AddWithValue("@page", page);
				return Convert.ToInt64(cmd.ExecuteScalar());
			}
		}

		public static string Setting(string key)
		{
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "src/Web.config")))
				dir = dir.Parent;

			XmlDocument config = new XmlDocument();
			config.Load(Path.Combine(dir.FullName, "src/Web.config"));
			return config.SelectSingleNode("//add[@key='" + key + "']/@value").Value;
		}
	}
}
