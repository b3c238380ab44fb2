/*
 * Declares the contract for building SKU strings from a product flag, a specification flag, SKU
 * values and sale properties. GetNewSkuString accepts an untyped object, so its signature does not
 * fix the runtime type passed in.
 */
using System.Collections.Generic;
using Newtonsoft;
using Newtonsoft.Json.Linq;

namespace PluginShareLib.Services
{
    public interface ISkuService
    {
        /// <summary>
        /// 拼接出sku中headers的新字符串，返回sku字符串
        /// </summary>
        /// <param name="isgood">是否成品</param>
        /// <param name="isguige">是否带规格</param>
        /// <param name="skuvalues">sku值</param>
        /// <param name="saleprops">销售属性</param>
        /// <returns>返回新拼接出的skuStr</returns>
        string UpdateSkuTable(bool isgood, bool isguige, string skuvalues, string saleprops);
        /// <summary>
        /// Headers, sale values and parsed JToken results come back through out dictionaries, which
        /// every implementation must assign on each return path.
        /// </summary>
        object GetHeadersAndSaleValues(bool isgood, bool isguige, string skuvalues, string saleprops, out Dictionary<string, object> headers, out Dictionary<string, object> salevalues, out Dictionary<string, JToken> result);

        /// <summary>
        /// 将属性集解析后返回消旧取新字符串
        /// </summary>
        /// <param name="skubuilder">属性集对象，由sku解析后生成</param>
        /// <returns>消旧取新sku字符串</returns>
        string GetNewSkuString(object skubuilder);

    }
}
