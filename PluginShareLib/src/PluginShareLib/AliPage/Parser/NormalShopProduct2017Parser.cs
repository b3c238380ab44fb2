/*
 * Detects one page layout by a fixed marker and reads the product fields from it with XPath. A
 * node that is not found yields an empty value instead of an exception; the only exception is Url,
 * which stays null.
 */
using System.Linq;
using DraraLin.Infrastructure.Extensions;
using DraraLin.Infrastructure.Services;
using HtmlAgilityPack;

namespace PluginShareLib.AliPage.Parser
{
    /// <summary>
    /// Product page of a shop in the 2017 layout: the title in h1.ma-title, the keywords in the
    /// keywords meta tag, the attributes in dl.do-entry-item rows, the seller in .company-name and
    /// the description in #J-rich-text-description.
    /// </summary>
    public class NormalShopProduct2017Parser : AliShopProductParser
    {
        public NormalShopProduct2017Parser(string pagecode) : base(pagecode)
        {
        }

        public static bool ValidatePage(string pagecode)
        {
            // This is a raw text match, and the Name XPath also needs class to be exactly
            // ma-title, so a page whose title has extra classes is rejected here.
            return pagecode.Contains("class=\"ma-title\"");
        }

        public override AliProduct Parse()
        {
            var root = Document.DocumentNode;
            // The content is split on commas, trimmed, and empty entries are dropped; for example,
            // "a, ,b" gives Keyword1 "a", Keyword2 "b" and Keyword3 "". A missing meta tag gives
            // no keywords.
            var keywords = (Attr(root.SelectSingleNode("//meta[@name=\"keywords\"]"), "content") ?? "")
                .Split(',').Select(k => k.Trim()).Where(k => k.Length > 0).ToArray();
            // The description is kept as inner HTML and is not decoded, unlike the text fields.
            var description = root.SelectSingleNode("//*[@id=\"J-rich-text-description\"]");
            return new AliShopProduct
            {
                Name = Text(root.SelectSingleNode("//h1[@class=\"ma-title\"]")),
                Url = Attr(root.SelectSingleNode("//link[@rel=\"canonical\"]"), "href"),
                Keyword1 = keywords.ElementAtOrDefault(0) ?? "",
                Keyword2 = keywords.ElementAtOrDefault(1) ?? "",
                Keyword3 = keywords.ElementAtOrDefault(2) ?? "",
                Model = Text(root.SelectSingleNode("//dl[contains(@class,\"do-entry-item\")][dt[starts-with(normalize-space(.),\"Model Number\")]]/dd")),
                Saler = Text(root.SelectSingleNode("//*[contains(@class,\"company-name\")]")),
                Description = description == null ? "" : description.InnerHtml.Trim()
            };
        }

        private static string Text(HtmlNode node)
        {
            // Trim runs before decoding, so an edge entity survives: "&nbsp;x" becomes a no-break
            // space followed by x.
            return node == null ? "" : node.InnerText.Trim().HtmlDecode();
        }

        private static string Attr(HtmlNode node, string name)
        {
            // This returns null, not "", for a missing node or attribute, which is why the
            // keywords use ?? "" and Url can be null.
            return node == null ? null : node.GetAttributeValue(name, null)?.HtmlDecode();
        }
    }
}
