/*
 * Holds the JSON reply of the category-attribute request: a success flag, the category id, and two
 * attribute arrays kept as raw JSON text, which ItemAttrHelper.BuildAttr later splices into one
 * array.
 */
using Newtonsoft.Json;
using PluginShareLib.Model.Products;


namespace AdvProductParser.Model
{
    public class ProductAttrResult
    {
        [JsonProperty("bindAttrjson")]
        public string BindAttrjson
        {
            get;
            set;
        }

        /// <summary>
        /// 产品类目
        /// </summary>
        [JsonProperty("categoryId")]
        public long CategoryId
        {
            get;
            set;
        }
        /// <summary>
        /// 是否读取成功
        /// </summary>
        [JsonProperty("success")]
        public bool Success
        {
            get;
            set;
        }

        /// <summary>
        /// Raw JSON array text; BuildAttr drops its last character and appends the bound attributes
        /// after a comma.
        /// </summary>
        [JsonProperty("itemAttrjson")]
        public string ItemAttrjson
        {
            get;
            set;
        }
    }
}
