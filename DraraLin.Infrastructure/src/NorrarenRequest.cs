/*
 * Performs a request and returns the decoded body together with the root of the host that
 * answered. The shorter overloads fill in defaults and call the three-argument version, which
 * sends either a GET or a form POST.
 */
using System.IO;
using System.Net;
using System.Text;

namespace DraraLin.Infrastructure
{
    /// <summary>
    /// A fetched page: its body and the scheme://host/ it came from (ending in '/').
    /// </summary>
    public class AliWebPage
    {
        public string html { get; set; }
        public string baseURI { get; set; }
    }

    /// <summary>
    /// Web requests of the plug-ins: GET, or a form POST when post data is given, with the
    /// caller's cookie container.
    /// </summary>
    public static class NorrarenRequest
    {
        public static AliWebPage GetHtml(string url)
        {
            // A fresh container on each call means no cookies carry over from earlier requests.
            return GetHtml(url, new CookieContainer());
        }

        public static AliWebPage GetHtml(string url, CookieContainer cookies)
        {
            return GetHtml(url, cookies, null);
        }

        public static AliWebPage GetHtml(string url, CookieContainer cookies, string postdata)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            // A null container is replaced by a new one, so cookies set by this response are then
            // lost to the caller.
            request.CookieContainer = cookies ?? new CookieContainer();
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // Only null selects GET; an empty string still sends a POST with an empty body.
            if (postdata != null)
            {
                // ContentLength must be the byte count, not the character count: a two-character
                // Chinese string is six UTF-8 bytes.
                var body = Encoding.UTF8.GetBytes(postdata);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                request.ContentLength = body.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            // GetResponse throws WebException for error status codes, so callers see failures as
            // exceptions rather than as an empty page.
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), GetEncoding(response.CharacterSet)))
            {
                return new AliWebPage
                {
                    html = reader.ReadToEnd(),
                    baseURI = response.ResponseUri.GetLeftPart(System.UriPartial.Authority) + "/"
                };
            }
        }

        private static Encoding GetEncoding(string charset)
        {
            try
            {
                // An empty charset, or a name the runtime does not know, which makes GetEncoding
                // throw ArgumentException, falls back to UTF-8.
                return string.IsNullOrEmpty(charset) ? Encoding.UTF8 : Encoding.GetEncoding(charset);
            }
            catch (System.ArgumentException)
            {
                return Encoding.UTF8;
            }
        }
    }
}
