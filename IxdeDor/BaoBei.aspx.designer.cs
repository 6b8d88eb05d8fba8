namespace IxdeDor
{
    public partial class BaoBei
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::IxdeDor.Controls.Head ucHead;

        protected global::System.Web.UI.WebControls.Repeater rptHot;

        protected global::IxdeDor.Controls.left ucLeft;

        protected global::IxdeDor.Controls.Foot ucFoot;
    }
}
