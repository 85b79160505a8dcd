namespace FlashV1.IRCmd
{
    public partial class Rcmd
    {
        protected global::System.Web.UI.WebControls.Repeater rp_file;
    }
}
