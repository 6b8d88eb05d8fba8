namespace IxdeDor
{
    public partial class Search
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::IxdeDor.Controls.Head ucHead;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PanShow;
        protected global::IxdeDor.Controls.left ucLeft;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl s1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl s2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl s3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl s4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl s5;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl s6;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl s7;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::IxdeDor.Controls.PageNo ucPageNo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PanNoShow;
        protected global::IxdeDor.Controls.Foot ucFoot;
    }
}
