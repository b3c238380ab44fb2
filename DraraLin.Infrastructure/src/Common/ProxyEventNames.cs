namespace DraraLin.Infrastructure.Common
{
    /// <summary>
    /// Names of events published through the host's IEventProxyService.
    /// </summary>
    public static class ProxyEventNames
    {
        /// <summary>
        /// Asks for a parser of a shop product page: Data["pagecode"] in, Data["result"] out.
        /// </summary>
        public const string Prev_GetAliShopProductParser = "Prev_GetAliShopProductParser";
    }
}
