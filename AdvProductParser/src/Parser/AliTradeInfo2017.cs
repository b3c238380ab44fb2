/*
 * Binds trade parameters to JSON through Json.NET; five keys are Required.Always, so reading
 * throws a JsonSerializationException when any is missing or null, and writing throws if PriceType
 * or AssuranceStatus is null.
 */
using Newtonsoft.Json;

namespace AdvProductParser.Parser
{
    // 交易参数
    class AliTradeInfo2017
    {
        [JsonProperty("marketGoodsLimitProducts", Required = Required.Always)]
        public long MarketGoodsLimitProducts { get; set; }
        [JsonProperty("marketGoodsProducts", Required = Required.Always)]
        public long MarketGoodsProducts { get; set; }
        [JsonProperty("isShowMarketGoodsForm", Required = Required.Always)]
        public bool IsShowMarketGoodsForm { get; set; }
        [JsonProperty("noInventor")]
        public bool NoInventor { get; set; }
        [JsonProperty("skuAttr")]
        public string SkuAttr { get; set; }
        [JsonProperty("skuConfig")]
        public string SkuConfig { get; set; }
        [JsonProperty("ladderPrice")]
        public string LadderPrice { get; set; }
        /// <summary>
        /// The initial values "" and "ON" apply only to objects built in code; on read the required
        /// key must be present, so its JSON value replaces them.
        /// </summary>
        [JsonProperty("priceType", Required = Required.Always)]
        public string PriceType { get; set; } = "";
        [JsonProperty("assuranceStatus", Required = Required.Always)]
        public string AssuranceStatus { get; set; } = "ON";

    }
}
