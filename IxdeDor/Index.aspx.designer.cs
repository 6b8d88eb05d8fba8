namespace IxdeDor
{
    public partial class Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::IxdeDor.Controls.Head ucHead;
        protected global::System.Web.UI.WebControls.Repeater rptHot;
        protected global::System.Web.UI.WebControls.Repeater rptNvZhuang;
        protected global::System.Web.UI.WebControls.Repeater rptShuma;
        protected global::System.Web.UI.WebControls.Repeater rptXie;
        protected global::System.Web.UI.WebControls.Repeater rptMeiRong;
        protected global::System.Web.UI.WebControls.Repeater rptJiaDian;
        protected global::System.Web.UI.WebControls.Repeater rptMuYing;
        protected global::IxdeDor.Controls.Foot ucFoot;
    }
}
