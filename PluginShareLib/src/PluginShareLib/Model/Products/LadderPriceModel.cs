using Newtonsoft.Json;

namespace PluginShareLib.Model.Products
{
    /// <summary>
    /// A ladder price step as the edit page carries it.
    /// </summary>
    public class DownLoadLadderPriceModel
    {
        [JsonProperty("min")]
        public string Min { get; set; }
        [JsonProperty("max")]
        public string Max { get; set; }
        [JsonProperty("price")]
        public string Price { get; set; }
    }

    /// <summary>
    /// A ladder price step as it is stored and posted.
    /// </summary>
    public class LadderPriceModel
    {
        public LadderPriceModel()
        {
        }

        public LadderPriceModel(DownLoadLadderPriceModel model)
        {
            MinQuantity = model.Min;
            MaxQuantity = model.Max;
            Price = model.Price;
        }

        [JsonProperty("minQuantity")]
        public string MinQuantity { get; set; }
        [JsonProperty("maxQuantity")]
        public string MaxQuantity { get; set; }
        [JsonProperty("price")]
        public string Price { get; set; }
    }

    /// <summary>
    /// What is posted for a product's prices: the ladder, the chosen sale attributes, the skus.
    /// </summary>
    public class PostLadderPriceModel
    {
        public PostLadderPriceModel(LadderPriceModel[] ladders, SkuColorAttrModel[] colorAttrs, SkuValuesModel[] values)
        {
            LadderPrice = ladders;
            SkuAttr = colorAttrs;
            SkuValues = values;
        }

        [JsonProperty("ladderPrice")]
        public LadderPriceModel[] LadderPrice { get; set; }
        [JsonProperty("skuAttr")]
        public SkuColorAttrModel[] SkuAttr { get; set; }
        [JsonProperty("skuValues")]
        public SkuValuesModel[] SkuValues { get; set; }
    }
}
