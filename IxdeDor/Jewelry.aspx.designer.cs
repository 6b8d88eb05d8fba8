namespace IxdeDor
{
    public partial class Jewelry
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::IxdeDor.Controls.Head ucHead;
        protected global::IxdeDor.Controls.Foot ucFoot;
    }
}
