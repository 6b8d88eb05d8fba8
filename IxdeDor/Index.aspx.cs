/*
 * Home page that, on first load, fills seven repeaters with items from the TaoBaoKe item query:
 * one list of nine hot items and six category lists of four. A single TaoBaoKe object is reused,
 * and each Bind method overwrites Cid, Sort and Page_size before calling GetItemsGet, so settings
 * it does not reset carry over from the earlier calls. It also sets the title and the quoted meta
 * keyword and description strings from Config, and exposes a running counter through GetCount.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TaoBaoAPI;

namespace IxdeDor
{
    public partial class Index : StaticFileCachePageBase, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// Read through GetCount, which returns the current value and then adds one, so successive
        /// calls give 1, 2, 3.
        /// </summary>
        public int count = 1;
        public string sort = "credit_desc";
        public string web_keyword;
        public string web_description;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request; a postback makes no API calls.
            if (!Page.IsPostBack)
            {
                Page.Title = Config.indexTitle;
                // The meta values carry their own surrounding double quotes.
                web_keyword = "\"" + Config.indexKey + "\"";
                web_description = "\"" + Config.indexDes + "\"";


                //淘宝客
                TaoBaoKe tbk = new TaoBaoKe();
                BindHot(tbk);
                BindNvZhuang(tbk);
                BindShuMa(tbk);
                BindXie(tbk);
                BindMeiRong(tbk);
                BindJiaDian(tbk);
                BindMuYing(tbk);
            }
        }

        /// <summary>
        /// 绑定海量优惠
        /// </summary>
        private void BindHot(TaoBaoAPI.TaoBaoKe tbk)
        {
            // Cid is cleared and Keyword set to a single space; no later Bind method resets
            // Keyword, so that space goes into every one of their queries too.
            tbk.Cid = "";
            tbk.Keyword = " ";
            tbk.Sort = sort;
            // Page_size is a string; nine items here, four in each category list.
            tbk.Page_size = "9";
            rptHot.DataSource = TaoBaoKe.GetItemsGet(tbk);
            rptHot.DataBind();
        }
        /// <summary>
        /// 家电日用
        /// </summary>
        /// <param name="tbk"></param>
        private void BindJiaDian(TaoBaoAPI.TaoBaoKe tbk)
        {

            tbk.Cid = "50012100";
            tbk.Sort = sort;
            tbk.Page_size = "4";
            rptJiaDian.DataSource = TaoBaoKe.GetItemsGet(tbk);
            rptJiaDian.DataBind();
        }

        /// <summary>
        /// 美容
        /// </summary>
        /// <param name="tbk"></param>
        private void BindMeiRong(TaoBaoAPI.TaoBaoKe tbk)
        {

            tbk.Cid = "1801";
            tbk.Sort = sort;
            tbk.Page_size = "4";
            rptMeiRong.DataSource = TaoBaoKe.GetItemsGet(tbk);
            rptMeiRong.DataBind();
        }

        /// <summary>
        /// 今日孕妇商品
        /// </summary>
        /// <param name="tbk"></param>
        private void BindMuYing(TaoBaoAPI.TaoBaoKe tbk)
        {

            tbk.Cid = "50008165";
            tbk.Sort = sort;
            tbk.Page_size = "4";
            rptMuYing.DataSource = TaoBaoKe.GetItemsGet(tbk);
            rptMuYing.DataBind();
        }

        /// <summary>
        /// 女装当下的流行趋势
        /// </summary>
        /// <param name="tbk"></param>
        private void BindNvZhuang(TaoBaoAPI.TaoBaoKe tbk)
        {

            tbk.Cid = "16";
            tbk.Sort = sort;
            tbk.Page_size = "4";
            rptNvZhuang.DataSource = TaoBaoKe.GetItemsGet(tbk);
            rptNvZhuang.DataBind();
        }


        /// <summary>
        /// 你要的都在数码城
        /// </summary>
        /// <param name="tbk"></param>
        private void BindShuMa(TaoBaoAPI.TaoBaoKe tbk)
        {

            tbk.Cid = "1512";
            tbk.Sort = sort;
            tbk.Page_size = "4";
            rptShuma.DataSource = TaoBaoKe.GetItemsGet(tbk);
            rptShuma.DataBind();
        }

        /// <summary>
        /// 鞋包
        /// </summary>
        /// <param name="tbk"></param>
        private void BindXie(TaoBaoAPI.TaoBaoKe tbk)
        {

            tbk.Cid = "50010388";
            tbk.Sort = sort;
            tbk.Page_size = "4";
            rptXie.DataSource = TaoBaoKe.GetItemsGet(tbk);
            rptXie.DataBind();
        }


        public int GetCount()
        {
            return count++;
        }
    }
}
