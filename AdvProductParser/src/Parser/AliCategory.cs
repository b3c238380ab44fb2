/*
 * Holds category flags and two list strings that Json.NET reads from JSON, each property bound to
 * the key named in its JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace AdvProductParser.Parser
{
    class AliCategory
    {
        /// <summary>
        /// No key here is Required, so a missing boolean key reads as false and a missing string
        /// key as null; false cannot tell an absent key from an explicit false.
        /// </summary>
        [JsonProperty("isEditMarketGoods")]
        public bool IsEditMarketGoods { get; set; }
        [JsonProperty("marketCategoryDenyList")]
        public string MarketCategoryDenyList { get; set; }
        [JsonProperty("isMarketGoodsChecked")]
        public bool IsMarketGoodsChecked { get; set; }
        [JsonProperty("canPostMarketGoods")]
        public bool CanPostMarketGoods { get; set; }
        [JsonProperty("marketCategoryBlackList")]
        public string MarketCategoryBlackList { get; set; }
        [JsonProperty("isValidCategory")]
        public bool IsValidCategory { get; set; }
        [JsonProperty("hasPostedMarketGoods")]
        public bool HasPostedMarketGoods { get; set; }
        [JsonProperty("canPostSourcing")]
        public bool CanPostSourcing { get; set; }
        [JsonProperty("canPostOrEditMarketGoods")]
        public bool CanPostOrEditMarketGoods { get; set; }
    }
}
