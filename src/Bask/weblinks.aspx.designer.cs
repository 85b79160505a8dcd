namespace FlashV1.Bask
{
    public partial class WebLinks
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox title;
        protected System.Web.UI.WebControls.TextBox url;
        protected System.Web.UI.WebControls.TextBox pic;
        protected System.Web.UI.WebControls.CheckBox ispic;
        protected System.Web.UI.WebControls.TextBox id;
        protected System.Web.UI.WebControls.TextBox odx;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Repeater rplist;
    }
}
