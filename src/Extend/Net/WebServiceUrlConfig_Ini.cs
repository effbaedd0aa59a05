/*
 * Keeps one web service URL in an ini file, under section WebServiceUrl with the site key as the
 * item name. The constructor loads it, and if the stored value is null or empty, it assigns the
 * default through Url, so the default is also written to the file.
 */
using TorsaRen.Framework.Config;

namespace TorsaRen.Extend.Net
{
    /// <summary>
    /// Web服务URL采用Ini文件配置管理
    /// </summary>
    public class WebServiceUrlConfig_Ini
    {
        private const string WSSection = "WebServiceUrl";

        private IConfig cfg;

        private string WebSiteKey;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="CfgFileName">配置文件名</param>
        /// <param name="WebSiteKey">网站名</param>
        /// <param name="DefUrl">缺省的URL</param>
        public WebServiceUrlConfig_Ini(string CfgFileName, string WebSiteKey, string DefUrl)
        {
            this.WebSiteKey = WebSiteKey;
            cfg = new ConfigImpl_Ini(CfgFileName, false);
            url = cfg.ReadString(WSSection, WebSiteKey);
            if (string.IsNullOrEmpty(url)) 
            {
                Url = DefUrl;
            }
        }

        private string url;

        /// <summary>
        /// 获取或设置URL
        /// </summary>
        public string Url
        {
            get { return url; }
            set
            {
                url = value;
                // Every assignment writes through to the file immediately.
                cfg.WriteString(WSSection, WebSiteKey, url);
            }
        }
    }
}
