/*
 * Network helpers: a connectivity check through the Windows wininet API, and an HTTP POST of text.
 * The POST reports success as its return value and puts either the response body or the exception
 * message into the same out string.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace TorsaRen.Extend.Net
{
    public static class ExNet
    {
        /// <summary>
        /// 检测网络状态可用性
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// 检测网络状态可用性
        /// </summary>
        public static bool IsConnected()
        {
            int connectionDescription;
            // The connection flags are discarded; only the API's boolean result is returned.
            return InternetGetConnectedState(out connectionDescription, 0);
        }

        public static bool HpptPOST(string url, int timeOut, string data, string requestEncoding, Encoding responseEncoding, WebProxy proxy, out string result)
        {
            try
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                httpRequest.Method = "POST";
                httpRequest.Timeout = timeOut;
                httpRequest.ContentType = "text/xml";
                if (proxy != null)
                {
                    httpRequest.Proxy = proxy;
                }

                // requestEncoding is an encoding name; an unknown name throws inside the try and
                // ends as false with the message.
                byte[] reqData = Encoding.GetEncoding(requestEncoding).GetBytes(data);
                // ContentLength is the encoded byte count and must be set before the request
                // stream is opened.
                httpRequest.ContentLength = reqData.Length;

                using (Stream resStr = httpRequest.GetRequestStream())
                {
                    resStr.Write(reqData, 0, reqData.Length);
                }

                using (WebResponse response = httpRequest.GetResponse())
                {
                    using (Stream responeStream = response.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(responeStream, responseEncoding))
                        {
                            result = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Callers must check the return value, since result now holds error text, not a
                // response.
                result = e.Message;
                return false;
            }
            return true;
        }
    }
}
