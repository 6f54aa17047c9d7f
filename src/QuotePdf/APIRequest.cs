/*
 * Sends JSON bodies by POST, or makes a plain GET, over HTTP/1.1 without a proxy and returns the
 * response text through a ref string. Both methods force TLS 1.2 process-wide before building the
 * request. Any exception, including an error status from the server, is caught and turned into a
 * false return. In that case the exception message is written into the ref string in place of a
 * response body.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace QuotePdf
{
    public class APIRequest
    {
        public bool callApi(string url, string requestXML, ref string responseXML)
        {
            // ServicePointManager is static, so this setting affects every later connection in the
            // process, not just this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            try
            {
                HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(url);
                obj.Method = "POST";
                obj.Proxy = null;
                obj.ProtocolVersion = HttpVersion.Version11;
                obj.ContentType = "application/json";
                // The length is the UTF-8 byte count, not the character count; for example, "é" is
                // one character but two bytes.
                obj.ContentLength = Encoding.UTF8.GetBytes(requestXML).Length;
                // The value is in milliseconds: 300000 is five minutes.
                obj.Timeout = 300000;
                using (Stream stream = obj.GetRequestStream())
                {
                    if (stream == null)
                    {
                        return false;
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(requestXML);
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Close();
                }
                // For a non-success status, GetResponse throws a WebException, which lands in the
                // catch block below.
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)obj.GetResponse())
                {
                    StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                    responseXML = streamReader.ReadToEnd();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The caller must check the return value, because on failure this string holds an
                // error message rather than JSON.
                responseXML = ex.Message;
                return false;
            }
        }
        public bool callApi_Get(string url, ref string responseXML)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            try
            {
                HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(url);
                obj.Method = "GET";
                obj.Proxy = null;
                obj.ProtocolVersion = HttpVersion.Version11;
                // A GET sends no body, so only a content type is set here, with no length.
                obj.ContentType = "application/json";
                obj.Timeout = 300000;
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)obj.GetResponse())
                {
                    StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                    responseXML = streamReader.ReadToEnd();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // On failure the exception message replaces the response, just as in callApi.
                responseXML = ex.Message;
                return false;
            }
        }
    }
}
