/*
 * Holds site settings read from appSettings into public static strings. Each field is read once,
 * when the type is initialized; later reads use the stored value and do not go back to the
 * configuration. A missing key leaves its field null.
 */
using System.Configuration;

namespace TaoBaoAPI
{
    /// <summary>
    /// 配置文件
    /// </summary>
    public class Config
    {
        public static string isUrlWrite = ConfigurationManager.AppSettings["isUrlWrite"];

        /// <summary>
        /// StaticFileCachePageBase writes cache files unless this is exactly "0".
        /// </summary>
        public static string isCache = ConfigurationManager.AppSettings["isCache"];
        
        public static string indexTitle = ConfigurationManager.AppSettings["indexTitle"];

        public static string indexDes = ConfigurationManager.AppSettings["indexDes"];

        public static string indexKey = ConfigurationManager.AppSettings["indexKey"];

        public static string matching = ConfigurationManager.AppSettings["matching"];

        public static string siteName = ConfigurationManager.AppSettings["siteName"];

        public static string siteUrl = ConfigurationManager.AppSettings["siteUrl"];

        public static string siteLink = ConfigurationManager.AppSettings["siteLink"];

        public static string siteFile = ConfigurationManager.AppSettings["siteFile"];

        public static string pid = ConfigurationManager.AppSettings["pid"];
        /// <summary>
        /// Takes the part after the first underscore, e.g. a_12_b gives 12. If pid is missing or
        /// has no underscore, the static initializer throws, and every member of Config becomes
        /// unusable.
        /// </summary>
        public static string pidNum = ConfigurationManager.AppSettings["pid"].Split('_')[1];

        /// <summary>
        /// May hold several keys separated by '|'. Utility.AppKeyCount and ArrAppKey split it.
        /// </summary>
        public static string app_key = ConfigurationManager.AppSettings["app_key"]; //appKey

        /// <summary>
        /// Split on '|' in step with app_key, so secret i belongs to key i.
        /// </summary>
        public static string app_secret = ConfigurationManager.AppSettings["app_secret"]; //密码

        public static string nick = ConfigurationManager.AppSettings["nick"];
    }
}
