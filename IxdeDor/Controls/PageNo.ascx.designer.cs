namespace IxdeDor.Controls
{
    public partial class PageNo
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageDiv;
    }
}
