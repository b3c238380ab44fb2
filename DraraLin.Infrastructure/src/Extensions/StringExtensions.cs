/*
 * Exposes WebUtility's HTML and URL decoding as string extensions, so a value can be decoded
 * inline, as the product parser does.
 */
using System.Net;

namespace DraraLin.Infrastructure.Extensions
{
    public static class StringExtensions
    {
        public static string HtmlDecode(this string s)
        {
            return WebUtility.HtmlDecode(s);
        }

        public static string UrlDecode(this string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }
}
