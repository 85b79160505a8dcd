/*
 * Lets an admin view and edit the Site_Info row whose forum is 'kling' through the form's text
 * boxes. The first request reads that row into the form through a DBDOF_Ole built from form1 and
 * this page type. The button postback saves the form back with the same filter. A failure logs
 * dbd.Ex, and JsStr gets the JsShow.GetShow script for the message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Utility;
using Utility.FrameW;

namespace FlashV1.Bask
{
   [Table("Site_Info")]
    public class WebInfo11 : System.Web.UI.Page
    {
       protected string JsStr = "";
       DBDOF_Ole dbd;
       protected HtmlForm form1;
       protected TextBox tophtml;
       protected TextBox headhtml;
       protected TextBox categoryhtml;
       protected TextBox searchhtml;
       protected TextBox linkshtml;
       protected TextBox foothtml;
       protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            global.CheckBask();
            // Loading only on the first request keeps the user's posted values in the boxes, so
            // the click handler saves the edits and not the stored values.
            if (!IsPostBack)
            {
                LoadData();
            }
        }

       private void LoadData()
       {
           if (dbd == null)
           {
               dbd = new DBDOF_Ole(form1, this.GetType());
           }
           if (!dbd.Read("forum='kling'"))
           {
               ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
               JsStr = Utility.Other.JsShow.GetShow("读取数据错误.");
           }
       }

       protected void Button1_Click(object sender, EventArgs e)
       {
           // A new page object serves each request, and LoadData is skipped on postback, so dbd is
           // still null here.
           if (dbd == null)
           {
               dbd = new DBDOF_Ole(form1, this.GetType());
           }
           if (!dbd.Save("forum='kling'"))
           {
               ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
               JsStr = Utility.Other.JsShow.GetShow("保存数据错误.");
           }
           else
           {
               JsStr = Utility.Other.JsShow.GetShow("修改完成.");

           }
       }
    }
}
