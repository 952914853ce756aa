using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace StatMentorNET.Tests
{
	/// <summary>
	/// Keeps the session cookie and posts a page's form back as the browser does.
	/// </summary>
	public class Browser
	{
		private CookieContainer m_Cookies = new CookieContainer();

		public string Url;
		public string Html;

		public string Get(string path)
		{
			return Send(Site.Root + path, null);
		}

		/// <summary>
		/// Posts the last page back with its hidden fields and the given names and values.
		/// </summary>
		public string Post(params string[] fields)
		{
			NameValueCollection form = new NameValueCollection();
			foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				form.Set(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
			for (int i = 0; i < fields.Length; i += 2)
				form.Set(fields[i], fields[i + 1]);

			StringBuilder body = new StringBuilder();
			foreach (string name in form.AllKeys)
				body.Append(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(form[name]) + "&");
			return Send(Url, body.ToString());
		}

		public void LogIn(string password)
		{
			Get("adminlogin.aspx");
			Post("TextBox1", Site.Setting("StatMentorUserName"), "TextBox2", password, "Button1", "Log in");
		}

		public static Browser LoggedIn()
		{
			Browser browser = new Browser();
			browser.LogIn(Site.Setting("StatMentorPassword"));
			return browser;
		}

		/// <summary>
		/// The number beside the first cell that holds text in the report shown, or 0.
		/// </summary>
		public int Cell(string text)
		{
			Match m = Regex.Match(Html, "<td>" + Regex.Escape(text) + "</td><td>([0-9]+)</td>");
			return m.Success ? int.Parse(m.Groups[1].Value) : 0;
		}

		/// <summary>
		/// The name of the first button with the text that follows the given text on the page.
		/// </summary>
		public string Button(string after, string text)
		{
			string rest = Html.Substring(Html.IndexOf(after));
			return Regex.Match(rest, "<input type=\"submit\" name=\"([^\"]*)\" value=\"" + text + "\"").Groups[1].Value;
		}

		private string Send(string url, string body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.CookieContainer = m_Cookies;
			if (body != null)
			{
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				using (Stream stream = request.GetRequestStream())
				{
					stream.Write(bytes, 0, bytes.Length);
				}
			}
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				Url = response.ResponseUri.ToString();
				Html = reader.ReadToEnd();
			}
			return Html;
		}
	}
}
