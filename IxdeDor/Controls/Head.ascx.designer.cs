namespace IxdeDor.Controls
{
    public partial class Head
    {
        protected global::System.Web.UI.HtmlControls.HtmlButton btnSearch;
    }
}
