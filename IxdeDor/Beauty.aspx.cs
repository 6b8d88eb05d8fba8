/*
 * Page code-behind with an empty load handler and no state of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using TaoBaoAPI;

namespace IxdeDor
{
    public partial class Beauty : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
