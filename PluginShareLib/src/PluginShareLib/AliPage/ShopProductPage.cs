using System;
using PluginShareLib.AliPage.Parser;

namespace PluginShareLib.AliPage
{
    public static class ShopProductPage
    {
        /// <summary>
        /// The product of a shop product page; a layout that no parser knows throws.
        /// </summary>
        public static AliShopProduct Parse(string html)
        {
            if (!NormalShopProduct2017Parser.ValidatePage(html))
                throw new Exception("无法识别的店铺产品页面。");
            return (AliShopProduct)new NormalShopProduct2017Parser(html).Parse();
        }
    }
}
