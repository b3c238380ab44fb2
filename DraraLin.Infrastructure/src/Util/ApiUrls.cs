using System;
using System.Configuration;

namespace DraraLin.Infrastructure.Util
{
    public static class ApiUrls
    {
        /// <summary>
        /// What goes before an api's host and path. Taken from the appSettings key "ApiRoot";
        /// without it the api is called on its own host over http or https.
        /// </summary>
        public static string Root { get; set; } = ConfigurationManager.AppSettings["ApiRoot"];

        /// <summary>
        /// The url of an api given as host/path; nocache adds a time stamp so no cache answers.
        /// </summary>
        public static string GetApi(string api, bool https, bool nocache)
        {
            var url = (string.IsNullOrEmpty(Root) ? (https ? "https://" : "http://") : Root) + api;
            if (nocache)
                url += (url.Contains("?") ? "&" : "?") + "_=" + DateTime.Now.Ticks;
            return url;
        }
    }
}
