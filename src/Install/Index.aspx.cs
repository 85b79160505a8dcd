/*
 * Code-behind for the install index page; its Page_Load does nothing.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FlashV1.Install
{
	public class Index : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
        
	}
}
