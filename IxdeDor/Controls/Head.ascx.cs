/*
 * Header user control that picks up the search term from the request and can replace the whole
 * response with a single string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace IxdeDor.Controls
{
    public partial class Head : System.Web.UI.UserControl
    {
        public string key;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["key"] != null)
            {
                key = Request["key"];
            }
            // When both key and q are present, q wins because it is assigned second.
            if (Request["q"] != null)
            {
                key = Request["q"];
            }

            string webName = TaoBaoLib.Identity.SetWebName();
            // A non-empty result from SetWebName is written out and Response.End stops the
            // request, so nothing else on the page renders.
            if (!string.IsNullOrEmpty(webName))
            {
                Response.Write(webName);
                Response.End();
            }
        }
    }
}
