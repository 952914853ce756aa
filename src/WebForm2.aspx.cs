namespace StatMentorNET {
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class WebForm2 : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			MyDatabase myDb = new MyDatabase();

			String pageValue = "";
			String refererValue = "";
			
			// get parameters from url
			if (Request["page"] != null)
				pageValue = Request["page"];
			if (Request["referer"] != null)
				refererValue = Request["referer"];
			
			// if a referer exists, then always log it, even if it is
			// on the same domain. This is because Javascript provided
			// that the referer value.
			if (refererValue != "")
			{
				// A visit is counted only when ShouldLogReferer accepts the referer, so a rejected
				// referer records neither a visit nor a referer.
				if (myDb.ShouldLogReferer(this, refererValue)) 
				{
					myDb.LogVisit();
					myDb.LogReferer(refererValue);
				}
			}
			else // no referer header look result in a hit!
				myDb.LogVisit();

			// set default page value in case this user does not support
			// javascript, or if another problem occured when the javascript
			// sent the information.
			if (pageValue == "")
				pageValue = "unknown - user does not support JavaScript";
			
			// now log the page visit
			myDb.LogPageView(pageValue);

			// create a empty image that is returned to the client
			Bitmap pBitmap = new Bitmap(1, 1);
			// The Graphics object is never used; it is disposed with the bitmap.
			Graphics pGraphics = Graphics.FromImage(pBitmap);

			// save/write bitmap to client
			pBitmap.Save( Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif );

			// free recources
			pGraphics.Dispose();
			pBitmap.Dispose();
			
			// Ending the response stops the page from rendering its markup after the GIF bytes.
			Response.End();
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
