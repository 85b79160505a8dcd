namespace FlashV1.Controls
{
    public partial class UpdMulti
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
