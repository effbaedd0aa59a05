/*
 * Static helpers that normalise service paths and split or rebuild web service URLs at the last
 * '/'. Each method trims its input with SafeTrim first and passes an empty result through without
 * adding a slash.
 */
using System;
using System.Web;

namespace TorsaRen.Extend.Net
{
    /// <summary>
    /// 对于URL的处理功能
    /// </summary>
    public static class ExUrl
    {
        /// <summary>
        /// 将路径整理成标准格式 清除头尾空格，尾部增加/
        /// </summary>
        public static string FormatPath(string path)
        {
            path = path.SafeTrim();
            if (!string.IsNullOrEmpty(path))
                path = path.TrimEnd('/') + "/";
            return path;
        }

        /// <summary>
        /// 更新WebService的URL
        /// </summary>
        /// <param name="path">WebService服务所在的路径</param>
        /// <param name="oldUrl">更新前的完整路径情况，含服务名称</param>
        /// <returns></returns>
        public static string UpdateWebServiceUrl(string path, string oldUrl)
        {
            string serviceName = null;
            oldUrl = oldUrl.SafeTrim();
            if (!string.IsNullOrEmpty(oldUrl))
            {
                //使用最后的 / 来分离服务名称和路径
                oldUrl = oldUrl.TrimEnd('/');
                int pos = oldUrl.LastIndexOf("/");
                serviceName = pos >= 0 ? oldUrl.Substring(pos + 1) : oldUrl;
            }
            path = path.SafeTrim();
            if (!string.IsNullOrEmpty(path))
                path = path.TrimEnd('/') + "/";
            return path + serviceName;
        }

        /// <summary>
        /// 根据Http的完整地址获得路径 例如http://host.example/reports/sc.asmx 获得 http://host.example/reports/
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetServicePath(string url)
        {
            url = url.SafeTrim();
            if (string.IsNullOrEmpty(url))
                return url;
            url = url.TrimEnd('/');
            int pos = url.LastIndexOf("/");
            return pos < 0 ? "" : url.Substring(0, pos + 1);
        }
    }
}
