namespace FlashV1.Bask
{
    public partial class Category
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox name;
        protected System.Web.UI.WebControls.TextBox keys;
        protected System.Web.UI.WebControls.TextBox des;
        protected System.Web.UI.WebControls.TextBox id;
        protected System.Web.UI.WebControls.TextBox odx;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Repeater rplist;
    }
}
