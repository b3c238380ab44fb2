using System.Linq;
using System.Net;
using HtmlAgilityPack;

namespace DraraLin.Infrastructure.HTML
{
    /// <summary>
    /// Small helpers over HTML text: tags come in and go out as their HTML.
    /// </summary>
    public static class HTMLparser
    {
        private static HtmlNode Load(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            return doc.DocumentNode;
        }

        private static HtmlNode FirstElement(string html)
        {
            return Load(html).Descendants().FirstOrDefault(n => n.NodeType == HtmlNodeType.Element);
        }

        /// <summary>
        /// The HTML of every tag whose name attribute is name, in page order.
        /// </summary>
        public static string[] GetTagByName(string html, string name)
        {
            return Load(html).Descendants()
                .Where(n => n.NodeType == HtmlNodeType.Element && n.GetAttributeValue("name", null) == name)
                .Select(n => n.OuterHtml).ToArray();
        }

        /// <summary>
        /// The attribute's value on the first tag of the HTML ("" when absent), HTML-decoded when
        /// decode is set.
        /// </summary>
        public static string GetAttr(string tag, string attr, bool decode)
        {
            var node = FirstElement(tag);
            var value = node == null ? "" : node.GetAttributeValue(attr, "");
            return decode ? WebUtility.HtmlDecode(value) : value;
        }

        /// <summary>
        /// The HTML of the textarea with that id, or "" when the page has none.
        /// </summary>
        public static string GetTextareabyId(string html, string id)
        {
            var node = Load(html).SelectSingleNode(string.Format("//textarea[@id=\"{0}\"]", id));
            return node == null ? string.Empty : node.OuterHtml;
        }

        /// <summary>
        /// The text inside the first tag of the HTML, as written there (not decoded).
        /// </summary>
        public static string GetInnertext(string html)
        {
            var node = FirstElement(html);
            return node == null ? "" : node.InnerText;
        }
    }
}
