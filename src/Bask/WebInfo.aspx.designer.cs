namespace FlashV1.Bask
{
    public partial class WebInfo1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox top;
        protected global::System.Web.UI.WebControls.TextBox head;
        protected global::System.Web.UI.WebControls.TextBox category;
        protected global::System.Web.UI.WebControls.TextBox search;
        protected global::System.Web.UI.WebControls.TextBox links;
        protected global::System.Web.UI.WebControls.TextBox foot;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
