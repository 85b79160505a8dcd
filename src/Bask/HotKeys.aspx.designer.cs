namespace FlashV1.Bask
{
    public partial class WebHotKeys1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox keyshtml;
        protected global::System.Web.UI.WebControls.TextBox recmdhtml;
        protected global::System.Web.UI.WebControls.TextBox hothtml;
        protected global::System.Web.UI.WebControls.TextBox hot1html;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
