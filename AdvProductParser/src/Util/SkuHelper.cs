/*
 * Converts SKU JSON between stored and submitted shapes. GetPostSkuJson parses ladder prices, SKU
 * values and the selected attribute nodes, then serializes them together as one
 * PostLadderPriceModel. ParseSkuConfig turns a key-to-config map into an array of SkuValuesModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PluginShareLib.Model.Products;

namespace AdvProductParser.Util
{
    static class SkuHelper
    {
        /// <summary>
        /// Returns true only when both inputs are null or empty, or both are exactly "[]". A mix
        /// such as null with "[]" gives false.
        /// </summary>
        public static bool HasSkuAttr(string skuattr, string skuconfig)
        {
            if (string.IsNullOrEmpty(skuattr) && string.IsNullOrEmpty(skuconfig))
                return true;
            if (skuattr == "[]" && skuconfig == "[]")
                return true;
            return false;
        }

        /// <summary>
        /// 转换提交格式
        /// </summary>
        /// <param name="skuconfig"></param>
        /// <returns></returns>
        public static string ParseSkuConfig(string skuconfig)
        {
            var config = JsonConvert.DeserializeObject<Dictionary<string, SkuConfig>>(skuconfig);
            var list = new List<SkuValuesModel>();
            foreach (KeyValuePair<string, SkuConfig> item in config)
            {
                // Each dictionary key is passed to the model together with its config value.
                list.Add(new SkuValuesModel(item.Value, item.Key));
            }
            // Null properties are left out of the output.
            return JsonConvert.SerializeObject(list.ToArray(), new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }

        public static string GetPostSkuJson(string ladderprice, string skuattr, string skuconfig)
        {
            // Empty inputs become "[]" so each deserialization yields an empty array.
            if (string.IsNullOrEmpty(ladderprice))
                ladderprice = "[]";
            if (string.IsNullOrEmpty(skuattr))
                skuattr = "[]";
            if (string.IsNullOrEmpty(skuconfig))
                skuconfig = "[]";
            var ladders = JsonConvert.DeserializeObject<LadderPriceModel[]>(ladderprice);
            // Every quoted "valid" token is renamed to "isValid" before mapping onto
            // SkuValuesModel.
            var values = JsonConvert.DeserializeObject<SkuValuesModel[]>(skuconfig.Replace("\"valid\"", "\"isValid\""));
            var colorAttrs = GetColorAttrModels(skuattr);
            var json = JsonConvert.SerializeObject(new PostLadderPriceModel(ladders, colorAttrs, values));
            // Null prices are sent as empty strings.
            return json.Replace("\"price\":null", "\"price\":\"\"");
        }

        public static SkuColorAttrModel[] GetColorAttrModels(string skuattr)
        {
            var items = JsonConvert.DeserializeObject<SkuAttr[]>(skuattr);
            var list = new List<SkuColorAttrModel>();
            foreach (var item in items)
            {
                SearchSelectItem(item.Data.Id, item.Nodes, list);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Appends one entry per node whose Selected is the string "true". AttrValueId joins
        /// attribute and node ids, so attribute "14" with node "193" gives "14:193".
        /// </summary>
        public static void SearchSelectItem(string id, SkuNodesItem[] nodes, List<SkuColorAttrModel> items)
        {
            foreach (var item in nodes)
            {
                if (item.Data.Selected == "true")
                {
                    items.Add(new SkuColorAttrModel() { AttrValueId = string.Format("{0}:{1}", id, item.Data.Id), CustomName = item.Data.CustomName, FileName = item.Data.FileUrl });
                }
            }
        }

    }


}
