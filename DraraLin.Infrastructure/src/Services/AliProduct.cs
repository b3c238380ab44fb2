using HtmlAgilityPack;

namespace DraraLin.Infrastructure.Services
{
    /// <summary>
    /// A product read from a shop page.
    /// </summary>
    public class AliProduct
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }

    /// <summary>
    /// A parser of one shop product page, handed to the host through Prev_GetAliShopProductParser.
    /// </summary>
    public interface IAliShopProductParser
    {
        HtmlDocument Document { get; }
        AliProduct Parse();
    }
}
