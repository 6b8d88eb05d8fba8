namespace IxdeDor
{
    public partial class ErrorPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
