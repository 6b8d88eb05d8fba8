/*
 * Redirect page: given an iid, it asks the TaoBaoKe convert call for that item and sends the
 * browser to its click_url, or to the site root when the call returns null. Without an iid nothing
 * is redirected and the page renders normally.
 */
using System;
using System.Web;
using System.Xml;
using TaoBaoAPI;

namespace IxdeDor
{
    public partial class GoBuy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (Request["iid"] != null)
            {
                string iid = Request["iid"];
                XmlNode ItemConvert =
                     TaoBaoAPI.TaoBaoKe.GetItemsConvert(iid);
                if (ItemConvert != null)
                {
                    Response.Redirect(ItemConvert["click_url"].InnerText);
                }
                else
                {
                    Response.Redirect("/");
                }
            }
        }
    }
}
