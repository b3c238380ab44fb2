/*
 * Holds one product's fields as plain settable properties with no logic of their own. Every string
 * property starts as null and every bool as false until a caller sets it. Numbers, sizes and
 * prices are kept as text, so any parsing or range check happens wherever they are read, not here.
 * Related values come in numbered or suffixed groups, such as three keywords, three group ids, six
 * pay methods, and a box size with its length, width, height and total.
 */
namespace Cylerex.Model.AliProduct
{
    /// <summary>
    /// A product as the product parsers read it from an edit page; the host stores it.
    /// </summary>
    public class ProductDetail
    {
        public string ServerId { get; set; }
        public string CommonCategoryId { get; set; }
        public string CommonCategoryName { get; set; }
        /// <summary>
        /// The three keyword slots are separate properties, not a list; callers fill each one and
        /// leave the unused ones null.
        /// </summary>
        public string PType { get; set; }
        public string Name { get; set; }
        public string Keyword { get; set; }
        public string Keyword2 { get; set; }
        public string Keyword3 { get; set; }
        public string ProductTeam { get; set; }
        /// <summary>
        /// Group ids 1 to 3 are independent; nothing here requires them to be filled in order.
        /// </summary>
        public string ProductGroupId1 { get; set; }
        public string ProductGroupId2 { get; set; }
        public string ProductGroupId3 { get; set; }
        /// <summary>
        /// PAttr and Model are separate values: setting one does not change the other.
        /// </summary>
        public string PAttr { get; set; }
        public string Model { get; set; }
        public string SkuColorAttr { get; set; }
        public string SkuValues { get; set; }
        public string PCAttr { get; set; }
        public string PImg { get; set; }
        public string EditorSelector { get; set; }
        public string PDesc { get; set; }
        public string Video { get; set; }
        public string DetVideo { get; set; }
        public string MarketType { get; set; }
        public string OrderUnit { get; set; }
        public string SaleType { get; set; }
        public string CountofOneBatch { get; set; }
        public string MarketPriceSettingUniform { get; set; }
        public string LadderPrice { get; set; }
        public string Inventory { get; set; }
        public string PaymentScale { get; set; }
        public string AssuranceType { get; set; }
        /// <summary>
        /// BoxSize and its L, W and H parts and total are each free text; nothing keeps the total
        /// equal to the parts.
        /// </summary>
        public string BoxSize { get; set; }
        public string BoxSizeL { get; set; }
        public string BoxSizeW { get; set; }
        public string BoxSizeH { get; set; }
        public string BoxSizeTotal { get; set; }
        public string UnitWeight { get; set; }
        public string PkgType { get; set; }
        public string PkgPhoto { get; set; }
        public string ExpTemplate { get; set; }
        public string ShippingData { get; set; }
        /// <summary>
        /// The light-custom group mixes string and bool types: SupportLightCustom is text, while
        /// the OEM and logo flags are bools that default to false.
        /// </summary>
        public string SupportLightCustom { get; set; }
        public string LightCustomMoq { get; set; }
        public string LightCustomTime { get; set; }
        public string LightCustomPriceOem { get; set; }
        public string LightCustomLogoOem { get; set; }
        public bool LightCustomOem { get; set; }
        public bool LightCustomLogo { get; set; }
        public string FileNameOem { get; set; }
        public string FileNameLogo { get; set; }
        public string SupportWholesSampling { get; set; }
        public string WholesSamplingQuantity { get; set; }
        public string WholesSamplingPrice { get; set; }
        public string WholesSamplingDescription { get; set; }
        public string SetChannelPrice { get; set; }
        public string ChannelPrice { get; set; }
        public string PriceSetting { get; set; }
        public string MoneyType { get; set; }
        public string PriceRangeMin { get; set; }
        public string PriceRangeMax { get; set; }
        public string PriceUnit { get; set; }
        public string MinOrderQuantity { get; set; }
        public string MinOrderOther { get; set; }
        public string MinOrderUnit { get; set; }
        /// <summary>
        /// The six pay methods and the Other pair are separate slots, not a collection.
        /// </summary>
        public string PayMethod1 { get; set; }
        public string PayMethod2 { get; set; }
        public string PayMethod3 { get; set; }
        public string PayMethod4 { get; set; }
        public string PayMethod5 { get; set; }
        public string PayMethod6 { get; set; }
        public string PayMethodOther { get; set; }
        public string PayMethodOtherDesc { get; set; }
        public string ConsignmentTerm { get; set; }
        public string Port { get; set; }
        public string SupplyQuantity { get; set; }
        public string SupplyUnit { get; set; }
        public string SupplyPeriod { get; set; }
        public string SupplyOther { get; set; }
        public string PackagingDesc { get; set; }
        public string Sam { get; set; }
        public string SamQuantity { get; set; }
        public string SamUnit { get; set; }
        public string SamPrice { get; set; }
        /// <summary>
        /// ErrorMessage and IsError are set independently: a message left null does not clear the
        /// flag, and setting the flag does not require a message.
        /// </summary>
        public string ErrorMessage { get; set; }
        public bool IsError { get; set; }
    }
}
