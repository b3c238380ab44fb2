/*
 * Declares a flat type that Json.NET reads from and writes to, with one property per JSON key of a
 * product record. Every property has the same type, AliKeyValue, so each key's payload is handled
 * the same way, and the class adds no logic, validation or defaults of its own. The binding rests
 * entirely on the JsonProperty strings: the key names are the contract with the JSON, while the C#
 * names serve only code in this program, and several differ from their keys, for example
 * productMoreKeywords1 binds to Keywords2 and exportType to IxportType. No property is marked
 * Required, so any key may be absent.
 */
using Newtonsoft.Json;

namespace AdvProductParser.Parser
{
    /// <summary>
    /// Internal, since it has no access modifier, so only this assembly can use it; Json.NET still
    /// reads and writes its public properties. With default serializer settings, a key missing from
    /// the input leaves its property null, so any reader of these properties must allow for null,
    /// and an input key with no property here is skipped without error. On write with default
    /// settings, each unset property is emitted as its key with a null value rather than left out.
    /// </summary>
    class AliField
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("subject")]
        public AliKeyValue Subject { get; set; }
        /// <summary>
        /// 商品关键字
        /// </summary>
        [JsonProperty("keyword")]
        public AliKeyValue Keyword { get; set; }
        /// <summary>
        /// 类目id
        /// </summary>
        [JsonProperty("categoryId")]
        public AliKeyValue CategoryId { get; set; }
        /// <summary>
        /// 更多关键词1
        /// </summary>
        [JsonProperty("productMoreKeywords1")]
        public AliKeyValue Keywords2 { get; set; }
        /// <summary>
        /// 更多关键词2
        /// </summary>
        [JsonProperty("productMoreKeywords2")]
        public AliKeyValue Keywords3 { get; set; }
        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("id")]
        public AliKeyValue Id { get; set; }
        /// <summary>
        /// 商品状态
        /// </summary>
        [JsonProperty("status")]
        public AliKeyValue Status { get; set; }
        /// <summary>
        /// 图片库类型
        /// </summary>
        [JsonProperty("repositoryType")]
        public AliKeyValue RepositoryType { get; set; }
        /// <summary>
        /// 是否展示
        /// </summary>
        [JsonProperty("isDisplay")]
        public AliKeyValue IsDisplay { get; set; }
        /// <summary>
        /// 图片类型
        /// </summary>
        [JsonProperty("imageType")]
        public AliKeyValue ImageType { get; set; }
        /// <summary>
        /// 商品静态图
        /// </summary>
        [JsonProperty("staticImage")]
        public AliKeyValue StaticImage { get; set; }
        /// <summary>
        /// 商品动态图
        /// </summary>
        [JsonProperty("dynamicImage")]
        public AliKeyValue DynamicImage { get; set; }
        /// <summary>
        /// 分组id1
        /// </summary>
        [JsonProperty("groupId1")]
        public AliKeyValue GroupId1 { get; set; }
        /// <summary>
        /// 分组id2
        /// </summary>
        [JsonProperty("groupId2")]
        public AliKeyValue GroupId2 { get; set; }
        /// <summary>
        /// 分组id3
        /// </summary>
        [JsonProperty("groupId3")]
        public AliKeyValue GroupId3 { get; set; }
        /// <summary>
        /// 分组名称
        /// </summary>
        [JsonProperty("groupName")]
        public AliKeyValue GroupName { get; set; }
        /// <summary>
        /// 类目名称
        /// </summary>
        [JsonProperty("categoryName")]
        public AliKeyValue CategoryName { get; set; }
        /// <summary>
        /// 扩展属性名称
        /// </summary>
        [JsonProperty("catAttrNames")]
        public AliKeyValue CatAttrNames { get; set; }
        /// <summary>
        /// 扩展属性id
        /// </summary>
        [JsonProperty("catAttrIds")]
        public AliKeyValue CatAttrIds { get; set; }
        /// <summary>
        /// 扩展属性值
        /// </summary>
        [JsonProperty("catAttrValues")]
        public AliKeyValue CatAttrValues { get; set; }
        /// <summary>
        /// No summary is given for this key. The property name keeps the key's spelling,
        /// proviceSelects; binding uses only the quoted string, so changing that string, even to
        /// another spelling, would leave the property null on read and emit a different key on
        /// write.
        /// </summary>
        [JsonProperty("proviceSelects")]
        public AliKeyValue ProviceSelects { get; set; }
        /// <summary>
        /// 扩展属性
        /// </summary>
        [JsonProperty("catAttrOtherValues")]
        public AliKeyValue CatAttrOtherValues { get; set; }
        /// <summary>
        /// 产地属性名称
        /// </summary>
        [JsonProperty("originAttrName")]
        public AliKeyValue OriginAttrName { get; set; }
        /// <summary>
        /// 产地属性值
        /// </summary>
        [JsonProperty("originAttrValue")]
        public AliKeyValue OriginAttrValue { get; set; }
        /// <summary>
        /// 产地编码
        /// </summary>
        [JsonProperty("placeOfOrigin")]
        public AliKeyValue PlaceOfOrigin { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        [JsonProperty("brandName")]
        public AliKeyValue BrandName { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        [JsonProperty("modelNo")]
        public AliKeyValue ModelNo { get; set; }
        /// <summary>
        /// 自定义属性名称
        /// </summary>
        [JsonProperty("userDefinedAttrName")]
        public AliKeyValue UserDefinedAttrName { get; set; }
        /// <summary>
        /// 自定义属性值
        /// </summary>
        [JsonProperty("userDefinedAttrValue")]
        public AliKeyValue UserDefinedAttrValue { get; set; }
        /// <summary>
        /// 商品静态图水印
        /// </summary>
        [JsonProperty("staticImageWaterMark")]
        public AliKeyValue StaticImageWaterMark { get; set; }
        /// <summary>
        /// 动态图是否添加水印
        /// </summary>
        [JsonProperty("dynamicImageWaterMark")]
        public AliKeyValue DynamicImageWaterMark { get; set; }
        /// <summary>
        /// 静态图水印边框设置
        /// </summary>
        [JsonProperty("staticWatermarkFrame")]
        public AliKeyValue StaticWatermarkFrame { get; set; }
        /// <summary>
        /// 静态图水印-位置选择
        /// </summary>
        [JsonProperty("staticWatermarkPosition")]
        public AliKeyValue StaticWatermarkPosition { get; set; }
        /// <summary>
        /// 动态图水印-边框设置
        /// </summary>
        [JsonProperty("dynamicWatermarkFrame")]
        public AliKeyValue DynamicWatermarkFrame { get; set; }
        /// <summary>
        /// 动态图水印-位置选择
        /// </summary>
        [JsonProperty("dynamicWatermarkPosition")]
        public AliKeyValue DynamicWatermarkPosition { get; set; }
        /// <summary>
        /// 是否保存图片到图片银行
        /// </summary>
        [JsonProperty("staticImageToBank")]
        public AliKeyValue StaticImageToBank { get; set; }
        /// <summary>
        /// 是否保存图片到图片银行
        /// </summary>
        [JsonProperty("dynamicImageToBank")]
        public AliKeyValue DynamicImageToBank { get; set; }
        /// <summary>
        /// 修改静态图存储方式
        /// </summary>
        [JsonProperty("staticImageModify")]
        public AliKeyValue StaticImageModify { get; set; }
        /// <summary>
        /// 修改动态图存储方式
        /// </summary>
        [JsonProperty("dynamicImageModify")]
        public AliKeyValue DynamicImageModify { get; set; }
        /// <summary>
        /// 静态图内嵌样式
        /// </summary>
        [JsonProperty("staticImageProcess")]
        public AliKeyValue StaticImageProcess { get; set; }
        /// <summary>
        /// 动态图内嵌样式
        /// </summary>
        [JsonProperty("dynamicImageProcess")]
        public AliKeyValue DynamicImageProcess { get; set; }
        /// <summary>
        /// 附加图添加水印
        /// </summary>
        [JsonProperty("postImageWaterMark")]
        public AliKeyValue PostImageWaterMark { get; set; }
        /// <summary>
        /// 附加图水印边框设置
        /// </summary>
        [JsonProperty("postWatermarkFrame")]
        public AliKeyValue PostWatermarkFrame { get; set; }
        /// <summary>
        /// 附加图水印-位置选择
        /// </summary>
        [JsonProperty("postWatermarkPosition")]
        public AliKeyValue PostWatermarkPosition { get; set; }
        /// <summary>
        /// 是否保存图片到图片银行
        /// </summary>
        [JsonProperty("postImageToBank")]
        public AliKeyValue PostImageToBank { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        [JsonProperty("moneyType")]
        public AliKeyValue MoneyType { get; set; }
        /// <summary>
        /// 价格最小值
        /// </summary>
        [JsonProperty("priceRangeMin")]
        public AliKeyValue PriceRangeMin { get; set; }
        /// <summary>
        /// 价格最大值
        /// </summary>
        [JsonProperty("priceRangeMax")]
        public AliKeyValue PriceRangeMax { get; set; }
        /// <summary>
        /// 计价单位
        /// </summary>
        [JsonProperty("priceUnit")]
        public AliKeyValue PriceUnit { get; set; }
        /// <summary>
        /// 港口
        /// </summary>
        [JsonProperty("port")]
        public AliKeyValue Port { get; set; }
        /// <summary>
        /// The first of three payment keys, with PaymentMethodOther and PaymentMethodOtherDesc
        /// after it; each binds to its own AliKeyValue, nothing here ties them together, and any
        /// one may be present without the others.
        /// </summary>
        [JsonProperty("paymentMethod")]
        public AliKeyValue PaymentMethod { get; set; }
        /// <summary>
        /// 其他支付方式
        /// </summary>
        [JsonProperty("paymentMethodOther")]
        public AliKeyValue PaymentMethodOther { get; set; }
        /// <summary>
        /// 支付说明
        /// </summary>
        [JsonProperty("paymentMethodOtherDesc")]
        public AliKeyValue PaymentMethodOtherDesc { get; set; }
        /// <summary>
        /// 最小起订量
        /// </summary>
        [JsonProperty("minOrderQuantity")]
        public AliKeyValue MinOrderQuantity { get; set; }
        /// <summary>
        /// 最小起订量单位
        /// </summary>
        [JsonProperty("minOrderUnit")]
        public AliKeyValue MinOrderUnit { get; set; }
        /// <summary>
        /// 最小起订量最大值
        /// </summary>
        [JsonProperty("minOrderUnitValue")]
        public AliKeyValue MinOrderUnitValue { get; set; }
        /// <summary>
        /// 最小起订量其他描述
        /// </summary>
        [JsonProperty("minOrderOther")]
        public AliKeyValue MinOrderOther { get; set; }
        /// <summary>
        /// 供货数量
        /// </summary>
        [JsonProperty("supplyQuantity")]
        public AliKeyValue SupplyQuantity { get; set; }
        /// <summary>
        /// 供货数量单位
        /// </summary>
        [JsonProperty("supplyUnit")]
        public AliKeyValue SupplyUnit { get; set; }
        /// <summary>
        /// 供货数量最大值
        /// </summary>
        [JsonProperty("supplyUnitValue")]
        public AliKeyValue SupplyUnitValue { get; set; }
        /// <summary>
        /// 供货时间
        /// </summary>
        [JsonProperty("supplyPeriod")]
        public AliKeyValue SupplyPeriod { get; set; }
        /// <summary>
        /// 供货时间最大值
        /// </summary>
        [JsonProperty("supplyPeriodValue")]
        public AliKeyValue SupplyPeriodValue { get; set; }
        /// <summary>
        /// 供货时间其他描述
        /// </summary>
        [JsonProperty("supplyOther")]
        public AliKeyValue SupplyOther { get; set; }
        /// <summary>
        /// Unlike its neighbours this key has no summary. ConsignmentDate further down binds a
        /// different key, consignmentDate, and the two are read and written independently of each
        /// other.
        /// </summary>
        [JsonProperty("consignmentTerm")]
        public AliKeyValue ConsignmentTerm { get; set; }
        /// <summary>
        /// 支持快速下单
        /// </summary>
        [JsonProperty("quickOrderEnabled")]
        public AliKeyValue QuickOrderEnabled { get; set; }
        /// <summary>
        /// 生产周期
        /// </summary>
        [JsonProperty("consignmentDate")]
        public AliKeyValue ConsignmentDate { get; set; }

        /// <summary>
        /// 订金比例
        /// </summary>
        [JsonProperty("downPaymentRate")]
        public AliKeyValue DownPaymentRate { get; set; }
        /// <summary>
        /// 保障
        /// </summary>
        [JsonProperty("assuranceType")]
        public AliKeyValue AssuranceType { get; set; }
        /// <summary>
        /// 尺寸类型
        /// </summary>
        [JsonProperty("dimensionType")]
        public AliKeyValue DimensionType { get; set; }
        /// <summary>
        /// 尺寸
        /// </summary>
        [JsonProperty("size")]
        public AliKeyValue Size { get; set; }
        /// <summary>
        /// 体积
        /// </summary>
        [JsonProperty("volume")]
        public AliKeyValue Volume { get; set; }
        /// <summary>
        /// 单位重量
        /// </summary>
        [JsonProperty("weight")]
        public AliKeyValue Weight { get; set; }
        /// <summary>
        /// 重量单位类型
        /// </summary>
        [JsonProperty("weightUnitType")]
        public AliKeyValue WeightUnitType { get; set; }
        /// <summary>
        /// 运费模板
        /// </summary>
        [JsonProperty("shippingTemplateId")]
        public AliKeyValue ShippingTemplateId { get; set; }
        /// <summary>
        /// Maps sampleType. The sampling keys come in a plain form here and a market-prefixed form
        /// near the end of the class, such as marketSampleType bound to MarketSampleType, and each
        /// pair binds independently.
        /// </summary>
        [JsonProperty("sampleType")]
        public AliKeyValue SampleType { get; set; }
        /// <summary>
        /// 静态外网图片URL
        /// </summary>
        [JsonProperty("staticExternalImageUrl")]
        public AliKeyValue StaticExternalImageUrl { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty("error")]
        public AliKeyValue Error { get; set; }
        /// <summary>
        /// Maps newFileUpload, which has no summary; it sits before ImageFiles and, like every
        /// property here, stays null when the key is absent from the input under default settings.
        /// </summary>
        [JsonProperty("newFileUpload")]
        public AliKeyValue NewFileUpload { get; set; }
        /// <summary>
        /// Excel导入的附加图
        /// </summary>
        [JsonProperty("imageFiles")]
        public AliKeyValue ImageFiles { get; set; }
        /// <summary>
        /// 导出类型
        /// </summary>
        [JsonProperty("exportType")]
        public AliKeyValue IxportType { get; set; }
        /// <summary>
        /// 图片密码
        /// </summary>
        [JsonProperty("imagePassword")]
        public AliKeyValue ImagePassword { get; set; }
        /// <summary>
        /// 市场类型
        /// </summary>
        [JsonProperty("marketType")]
        public AliKeyValue MarketType { get; set; }
        /// <summary>
        /// 市场产品id
        /// </summary>
        [JsonProperty("marketGoodsId")]
        public AliKeyValue MarketGoodsId { get; set; }
        /// <summary>
        /// 供应商采批发优惠价
        /// </summary>
        [JsonProperty("bargainPrice")]
        public AliKeyValue BargainPrice { get; set; }
        /// <summary>
        /// 采购商订单量优惠价
        /// </summary>
        [JsonProperty("promotionPrice")]
        public AliKeyValue PromotionPrice { get; set; }
        /// <summary>
        /// 是否外箱规格
        /// </summary>
        [JsonProperty("inboxCheck")]
        public AliKeyValue InboxCheck { get; set; }
        /// <summary>
        /// 产品运输单位
        /// </summary>
        [JsonProperty("quantityUnit")]
        public AliKeyValue QuantityUnit { get; set; }
        /// <summary>
        /// 外箱规格
        /// </summary>
        [JsonProperty("inboxNumber")]
        public AliKeyValue InboxNumber { get; set; }
        /// <summary>
        /// 外箱单位
        /// </summary>
        [JsonProperty("inboxNumberUnit")]
        public AliKeyValue InboxNumberUnit { get; set; }
        /// <summary>
        /// 外箱毛重
        /// </summary>
        [JsonProperty("packageGw")]
        public AliKeyValue PackageGw { get; set; }
        /// <summary>
        /// 外箱体积
        /// </summary>
        [JsonProperty("packageSize")]
        public AliKeyValue PackageSize { get; set; }
        /// <summary>
        /// 每单位体积
        /// </summary>
        [JsonProperty("perUnitVolume")]
        public AliKeyValue PerUnitVolume { get; set; }
        /// <summary>
        /// 每单位重量
        /// </summary>
        [JsonProperty("perUnitWeight")]
        public AliKeyValue PerUnitWeight { get; set; }
        /// <summary>
        /// 外箱包装
        /// </summary>
        [JsonProperty("inboxNote")]
        public AliKeyValue InboxNote { get; set; }
        /// <summary>
        /// 订单范围
        /// </summary>
        [JsonProperty("saleType")]
        public AliKeyValue SaleType { get; set; }
        /// <summary>
        /// 批数
        /// </summary>
        [JsonProperty("batchNum")]
        public AliKeyValue BatchNum { get; set; }
        /// <summary>
        /// 单位重量
        /// </summary>
        [JsonProperty("unitWeight")]
        public AliKeyValue UnitWeight { get; set; }
        /// <summary>
        /// Maps unitSelectBy, placed between UnitWeight and UnitVolume; with no summary, its
        /// meaning rests only on the key string, which Json.NET matches first exactly and then, by
        /// default, without regard to case when reading.
        /// </summary>
        [JsonProperty("unitSelectBy")]
        public AliKeyValue UnitSelectBy { get; set; }
        /// <summary>
        /// 单位体积
        /// </summary>
        [JsonProperty("unitVolume")]
        public AliKeyValue UnitVolume { get; set; }
        /// <summary>
        /// 单位尺寸
        /// </summary>
        [JsonProperty("unitSize")]
        public AliKeyValue UnitSize { get; set; }
        /// <summary>
        /// 单件装(起订量)
        /// </summary>
        [JsonProperty("bbMinOrderQuantity")]
        public AliKeyValue BbMinOrderQuantity { get; set; }
        /// <summary>
        /// 发货日期
        /// </summary>
        [JsonProperty("bbShippingDate")]
        public AliKeyValue BbShippingDate { get; set; }
        /// <summary>
        /// 包装图片
        /// </summary>
        [JsonProperty("havePkgImage")]
        public AliKeyValue HavePkgImage { get; set; }
        /// <summary>
        /// 包装图片数量
        /// </summary>
        [JsonProperty("pkgImageCount")]
        public AliKeyValue PpkgImageCount { get; set; }
        /// <summary>
        /// 样品数量
        /// </summary>
        [JsonProperty("samplingQuantity")]
        public AliKeyValue SamplingQuantity { get; set; }
        /// <summary>
        /// 样品单位
        /// </summary>
        [JsonProperty("samplingUnit")]
        public AliKeyValue SamplingUnit { get; set; }
        /// <summary>
        /// 样品价格
        /// </summary>
        [JsonProperty("samplingPrice")]
        public AliKeyValue SamplingPrice { get; set; }
        /// <summary>
        /// 包装图片
        /// </summary>
        [JsonProperty("pkgImage")]
        public AliKeyValue PkgImage { get; set; }
        /// <summary>
        /// FT交易
        /// </summary>
        [JsonProperty("ftNum")]
        public AliKeyValue FtNum { get; set; }
        /// <summary>
        /// 批量级物流
        /// </summary>
        [JsonProperty("isSea")]
        public AliKeyValue IsSea { get; set; }
        /// <summary>
        /// 单件级物流
        /// </summary>
        [JsonProperty("isExpress")]
        public AliKeyValue IsExpress { get; set; }
        /// <summary>
        /// SKU级物流
        /// </summary>
        [JsonProperty("isPostExpress")]
        public AliKeyValue IsPostExpress { get; set; }
        /// <summary>
        /// 海运SKU色号
        /// </summary>
        [JsonProperty("postSku")]
        public AliKeyValue PostSku { get; set; }
        /// <summary>
        /// 海运MOQ
        /// </summary>
        [JsonProperty("postSkuMoq")]
        public AliKeyValue PostSkuMoq { get; set; }
        /// <summary>
        /// Maps isSmartEdit. The Is prefix here and on similar properties does not make them
        /// booleans: the value is an AliKeyValue like every other field. The property after it,
        /// TtradeInfo, binds to the key tradeInfo, so code must use the C# name as it is spelled.
        /// </summary>
        [JsonProperty("isSmartEdit")]
        public AliKeyValue IsSmartEdit { get; set; }
        /// <summary>
        /// 交易参数
        /// </summary>
        [JsonProperty("tradeInfo")]
        public AliKeyValue TtradeInfo { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        [JsonProperty("inventory")]
        public AliKeyValue Inventory { get; set; }
        /// <summary>
        /// 供应商渠道
        /// </summary>
        [JsonProperty("isChannel")]
        public AliKeyValue IsChannel { get; set; }
        /// <summary>
        /// 渠道价格
        /// </summary>
        [JsonProperty("channelPrice")]
        public AliKeyValue ChannelPrice { get; set; }
        /// <summary>
        /// 源产品id
        /// </summary>
        [JsonProperty("sourceId")]
        public AliKeyValue SourceId { get; set; }
        /// <summary>
        /// Maps endPointPrice; it and endPointId below bind to separate properties, so a record can
        /// carry either one without the other.
        /// </summary>
        [JsonProperty("endPointPrice")]
        public AliKeyValue EndPointPrice { get; set; }
        /// <summary>
        /// Maps endPointId, read and written apart from EndPointPrice.
        /// </summary>
        [JsonProperty("endPointId")]
        public AliKeyValue EndPointId { get; set; }
        /// <summary>
        /// Maps stockReasons, which follows the inventory and channel keys; no summary is given, so
        /// the key string is its only description here.
        /// </summary>
        [JsonProperty("stockReasons")]
        public AliKeyValue StockReasons { get; set; }
        /// <summary>
        /// 轻定制
        /// </summary>
        [JsonProperty("isLightCustom")]
        public AliKeyValue IsLightCustom { get; set; }
        /// <summary>
        /// 轻定制MOQ
        /// </summary>
        [JsonProperty("customMoq")]
        public AliKeyValue CustomMoq { get; set; }
        /// <summary>
        /// 定制周期
        /// </summary>
        [JsonProperty("customTime")]
        public AliKeyValue CustomTime { get; set; }
        /// <summary>
        /// Maps priceOem; this and priceLogo follow the light-custom keys above and, like them,
        /// bind to separate AliKeyValue properties.
        /// </summary>
        [JsonProperty("priceOem")]
        public AliKeyValue PriceOem { get; set; }
        [JsonProperty("priceLogo")]
        public AliKeyValue PriceLogo { get; set; }
        /// <summary>
        /// Maps postVideo, a key apart from detailVideo, which binds to DetVideo at the end of the
        /// class; the two are not linked here.
        /// </summary>
        [JsonProperty("postVideo")]
        public AliKeyValue PostVideo { get; set; }
        /// <summary>
        /// This and the three market properties after it mirror sampleType, samplingQuantity and
        /// samplingPrice under a market prefix, plus a description key with no plain counterpart;
        /// samplingUnit has no market-prefixed twin.
        /// </summary>
        [JsonProperty("marketSampleType")]
        public AliKeyValue MarketSampleType { get; set; }
        [JsonProperty("marketSamplingQuantity")]
        public AliKeyValue MarketSamplingQuantity { get; set; }
        [JsonProperty("marketSamplingPrice")]
        public AliKeyValue MarketSamplingPrice { get; set; }
        [JsonProperty("marketSamplingDescription")]
        public AliKeyValue MarketSamplingDescription { get; set; }
        /// <summary>
        /// 视频
        /// </summary>
        [JsonProperty("detailVideo")]
        public AliKeyValue DetVideo { get; set; }
    }
}
