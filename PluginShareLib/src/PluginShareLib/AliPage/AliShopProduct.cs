/*
 * Extends AliProduct with model, keyword, seller and description fields. It also defines an
 * abstract parser base that loads the page HTML into an HtmlAgilityPack document in its
 * constructor.
 */
using DraraLin.Infrastructure.Services;
using HtmlAgilityPack;

namespace PluginShareLib.AliPage
{
    public class AliShopProduct : AliProduct
    {
        public string Model { get; set; }
        public string Keyword1 { get; set; }
        public string Keyword2 { get; set; }
        public string Keyword3 { get; set; }
        public string Saler { get; set; }
        public string Description { get; set; }
    }
}

//拉取店铺产品解析器
public abstract class AliShopProductParser : IAliShopProductParser
{
    protected AliShopProductParser(string html)
    {
        _html = html;
        // Loading here means Document is already populated before any subclass runs Parse.
        Document = new HtmlDocument();
        Document.LoadHtml(html);
    }

    private string _html;

    public HtmlDocument Document { get; }

    public abstract AliProduct Parse();
}
