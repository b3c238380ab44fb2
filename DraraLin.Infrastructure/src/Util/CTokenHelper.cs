using System;
using System.Net;

namespace DraraLin.Infrastructure.Util
{
    public static class CTokenHelper
    {
        /// <summary>
        /// Adds the session's ctoken cookie for the url as its ctoken parameter; without the cookie
        /// the url stays as it is.
        /// </summary>
        public static string AppendToken(string url, CookieContainer session)
        {
            var cookie = session?.GetCookies(new Uri(url))["ctoken"];
            if (cookie == null)
                return url;
            return url + (url.Contains("?") ? "&" : "?") + "ctoken=" + Uri.EscapeDataString(cookie.Value);
        }
    }
}
