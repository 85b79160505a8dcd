namespace FlashV1.Bask
{
    public partial class Category1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList kid;
        protected global::System.Web.UI.WebControls.TextBox name;
        protected global::System.Web.UI.WebControls.TextBox des;
        protected global::System.Web.UI.WebControls.TextBox id;
        protected global::System.Web.UI.WebControls.TextBox odx;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Repeater rplist;
    }
}
