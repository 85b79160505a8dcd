namespace FlashV1.Bask
{
    public partial class CreGetCls
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbl_top;
    }
}
