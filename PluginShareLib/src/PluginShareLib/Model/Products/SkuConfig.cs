using Newtonsoft.Json;

namespace PluginShareLib.Model.Products
{
    /// <summary>
    /// The page's skuConfig entry of one attribute value combination (the dictionary key).
    /// </summary>
    public class SkuConfig
    {
        [JsonProperty("price")]
        public string Price { get; set; }
        [JsonProperty("inventory")]
        public string Inventory { get; set; }
        [JsonProperty("skuCode")]
        public string SkuCode { get; set; }
        [JsonProperty("valid")]
        public bool? Valid { get; set; }
    }

    /// <summary>
    /// A sku as it is stored and posted: its combination key and its config.
    /// </summary>
    public class SkuValuesModel
    {
        public SkuValuesModel()
        {
        }

        public SkuValuesModel(SkuConfig config, string key)
        {
            AttrValueIds = key;
            Price = config.Price;
            Inventory = config.Inventory;
            SkuCode = config.SkuCode;
            IsValid = config.Valid;
        }

        [JsonProperty("attrValueIds")]
        public string AttrValueIds { get; set; }
        [JsonProperty("price")]
        public string Price { get; set; }
        [JsonProperty("inventory")]
        public string Inventory { get; set; }
        [JsonProperty("skuCode")]
        public string SkuCode { get; set; }
        [JsonProperty("isValid")]
        public bool? IsValid { get; set; }
    }
}
