/*
 * Code-behind for the footer user control; its load handler is empty, so the control adds no
 * server-side logic.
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
    public partial class Foot : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
     
        }
    }
}
