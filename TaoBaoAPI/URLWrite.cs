//URL重写
using System;
using System.Web;

namespace TaoBaoAPI
{
	/// <summary>
	/// URLWrite 的摘要说明
	/// </summary>
    public class UrlWrite
    {
        /// <summary>
        /// Nonzero becomes true and zero false, so "1" selects rewritten paths. It is set once when
        /// the class is first used, so every method below uses the same mode until the application
        /// restarts.
        /// </summary>
        public static bool isUrlWrite = Convert.ToBoolean(Convert.ToInt32(Config.isUrlWrite));

        /// <summary>
        /// 查看宝贝
        /// </summary>
        /// <param name="num_iid"></param>
        /// <returns></returns>
        public static string SetBaoBei(string num_iid)
        {
            // Both branches address the same item. Only the path shape changes, so rewrite rules
            // must map the first form to the second.
            if (isUrlWrite)
            {
                return "/baobei-" + num_iid + ".html";
            }
            return "/baobei.aspx?iid=" + num_iid;
        }

        /// <summary>
        /// 查看宝贝
        /// </summary>
        /// <param name="nick">店主昵称</param>
        /// <param name="iid">宝贝Id</param>
        /// <returns></returns>
        public static string SetBaoBei(string nick, string iid)
        {
            if (isUrlWrite)
            {
                return "/baobei-" + iid + ".html";
            }
            return "/baobei.aspx?iid=" + iid;
        }

        /// <summary>
        /// 类目列表
        /// </summary>
        /// <param name="cid">类目Id</param>
        /// <returns></returns>
        public static string SetCat(int cid)
        {
            // With cid 12 this gives "/taobao-12/" when rewriting is on, or "/taobao.aspx?cid=12"
            // when it is off.
            if (isUrlWrite)
            {
                return "/taobao-" + cid + "/";
            }

            return "/taobao.aspx?cid=" + cid;
        }

        /// <summary>
        /// 设置列表URL
        /// </summary>
        /// <param name="cid">类目Id</param>
        /// <param name="sort">排序规则</param>
        /// <returns></returns>
        public static string SetCat(int cid, int sort)
        {
            if (isUrlWrite)
            {
                // In the rewritten form, a hyphen separates the category and sort values. For
                // example, cid 12 and sort 3 give "/taobao-12-3/".
                return "/taobao-" + cid + "-" + sort + "/";
            }
            return "/taobao.aspx?cid=" + cid + "&sort=" + sort;
        }

        /// <summary>
        /// 设置列表分页URL
        /// </summary>
        /// <param name="cid">类目Id</param>
        /// <param name="sort">排序规则</param>
        /// <returns></returns>
        public static string SetCatPage(int cid, int sort)
        {
            // The result is a format template, not a finished URL. The literal {0} marks where the
            // page number goes, so formatting it with 4 gives "/taobao-12-3/p4".
            if (isUrlWrite)
            {
                return "/taobao-" + cid + "-" + sort + "/p{0}";
            }

            return "/taobao.aspx?cid=" + cid + "&sort=" + sort + "&page={0}";
        }

        /// <summary>
        /// 搜索页面
        /// </summary>
        /// <param name="key">关键字</param>
        /// <returns></returns>
        public static string SetSearch(string key)
        {
            if (isUrlWrite)
            {
                // The key is URL-encoded before it is added, so "red shoes" becomes
                // "/s/red+shoes-0/". The trailing 0 fills the category slot that the two-argument
                // overload takes as a parameter.
                return "/s/" + HttpUtility.UrlEncode(key) + "-0/";
            }
            return "/Search.aspx?key=" + HttpUtility.UrlEncode(key);
        }

        /// <summary>
        /// 搜索页面
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="cid">类目Id</param>
        /// <returns></returns>
        public static string SetSearch(string key, int cid)
        {
            if (isUrlWrite)
            {
                // The segment is key, then cid, each separated by a hyphen. An encoded key can
                // contain a hyphen of its own, which makes the path harder to split back into
                // parts.
                return "/s/" + HttpUtility.UrlEncode(key) + "-" + cid + "/";
            }
            return "/Search.aspx?key=" + HttpUtility.UrlEncode(key) + "&cid=" + cid;
        }

        /// <summary>
        /// 搜索页面
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="cid">类目Id</param>
        /// <returns></returns>
        public static string SetSearch(string key, int cid, int sort)
        {
            if (isUrlWrite)
            {
                // The query-string form names each value, but the rewritten path depends only on
                // their order: key, cid, sort.
                return "/s/" + HttpUtility.UrlEncode(key) + "-" + cid + "-" + sort + "/";
            }
            return "/Search.aspx?key=" + HttpUtility.UrlEncode(key) + "&cid=" + cid + "&sort=" + sort;
        }

        /// <summary>
        /// 搜索页面,分页
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="cid">类目Id</param>
        /// <returns></returns>
        public static string SetSearchPage(string key, int cid, int sort)
        {
            if (isUrlWrite)
            {
                // Encoding turns braces in the key into %7B and %7D, so a key cannot add extra
                // format placeholders beside {0}.
                return "/s/" + HttpUtility.UrlEncode(key) + "-" + cid + "-" + sort + "/p{0}";
            }
            return "/Search.aspx?key=" + HttpUtility.UrlEncode(key) + "&cid=" + cid + "&sort=" + sort + "&page={0}";
        }
    }
}
