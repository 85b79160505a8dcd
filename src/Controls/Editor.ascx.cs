/*
 * Wraps a textarea whose text round-trips through InnerText. On postback the posted text is read
 * with every apostrophe turned into a backtick, and on the first request InnerText is shown with
 * backticks turned back. Every load registers a startup script that passes the textarea's client
 * id to k.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Utility;

namespace FlashV1.Controls
{
    public class Editor : System.Web.UI.UserControl
    {
        private string _innerText;
        protected HtmlTextArea editor_textarea;

        public string InnerText
        {
            get { return _innerText; }
            set { _innerText = value; }
        }

        public bool Enabled { get; set; }
        public override bool Visible { get { return base.Visible; } set { base.Visible = value; } }
        protected string AppPath = global.AppPath;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {
                InnerText = editor_textarea.Value.Replace('\'', '`');
            }
            else
            {
                // Null becomes empty so that the Replace below cannot throw.
                if (string.IsNullOrEmpty(InnerText))
                    InnerText = string.Empty;
                editor_textarea.Value = InnerText.Replace('`', '\'');
            }
            Page.ClientScript.RegisterStartupScript(this.GetType(), "var", " var editdoc =k('" + editor_textarea.ClientID + "');", true);
        }
    }
}
