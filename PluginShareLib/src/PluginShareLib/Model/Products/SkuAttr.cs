using Newtonsoft.Json;

namespace PluginShareLib.Model.Products
{
    /// <summary>
    /// A sale attribute of the page's skuAttr data, with its value nodes.
    /// </summary>
    public class SkuAttr
    {
        [JsonProperty("data")]
        public SkuAttrData Data { get; set; }
        [JsonProperty("nodes")]
        public SkuNodesItem[] Nodes { get; set; }
    }

    public class SkuAttrData
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class SkuNodesItem
    {
        [JsonProperty("data")]
        public SkuNodeData Data { get; set; }
    }

    public class SkuNodeData
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
        /// <summary>
        /// "true" when the seller chose this value.
        /// </summary>
        [JsonProperty("selected")]
        public string Selected { get; set; }
        [JsonProperty("customName")]
        public string CustomName { get; set; }
        [JsonProperty("fileURL")]
        public string FileUrl { get; set; }
    }

    /// <summary>
    /// A chosen sale attribute value as it is posted: "attrId:valueId", own name and picture.
    /// </summary>
    public class SkuColorAttrModel
    {
        [JsonProperty("attrValueId")]
        public string AttrValueId { get; set; }
        [JsonProperty("customName")]
        public string CustomName { get; set; }
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }
}
