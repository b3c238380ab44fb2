/*
 * Collects the product detail table name and its column names as string constants, so queries and
 * row readers can use symbols instead of repeating literals. Because these are const, each value
 * is copied into referencing assemblies at compile time. Changing a value therefore needs every
 * project that uses it to be recompiled. Most constants spell their column exactly as the member
 * is named, but a few differ in case or punctuation. Those differences matter wherever code
 * matches column keys by exact string.
 */
namespace PluginShareLib.Common
{
    public static class DbColumnNames
    {
        /// <summary>
        /// Nesting makes call sites read DbColumnNames.ProductDetail.Name, so each column is
        /// qualified by its table.
        /// </summary>
        public static class ProductDetail
        {
            /// <summary>
            /// Every other constant in this class names a column of this table.
            /// </summary>
            public const string TableName = "T_NewProductDetail";

            public const string LocalId = "LocalId";
            /// <summary>
            /// The member is Csrftoken, but the value adds leading, trailing and inner underscores.
            /// Reference the constant rather than retyping the column name.
            /// </summary>
            public const string Csrftoken = "_Csrf_token_";
            public const string CommonCategoryId = "CommonCategoryId";
            public const string CommonCategoryName = "CommonCategoryName";
            public const string ServerId = "ServerId";
            public const string Name = "Name";
            public const string Keyword = "Keyword";
            /// <summary>
            /// The first keyword column is plain Keyword with no 1 suffix, while the second and
            /// third are numbered.
            /// </summary>
            public const string Keyword2 = "Keyword2";
            public const string Keyword3 = "Keyword3";
            public const string PAttr = "PAttr";
            /// <summary>
            /// The value is upper-case PCAttr although the member is PcAttr.
            /// </summary>
            public const string PcAttr = "PCAttr";
            public const string PImg = "PImg";
            public const string PSummary = "PSummary";
            public const string PDesc = "PDesc";
            public const string MinOrderQuantity = "MinOrderQuantity";
            public const string MinOrderUnit = "MinOrderUnit";
            public const string MinOrderOther = "MinOrderOther";
            public const string MoneyType = "MoneyType";
            public const string PriceRangeMin = "PriceRangeMin";
            public const string PriceRangeMax = "PriceRangeMax";
            public const string PriceUnit = "PriceUnit";
            public const string Port = "Port";
            public const string PayMethod1 = "PayMethod1";
            public const string PayMethod2 = "PayMethod2";
            public const string PayMethod3 = "PayMethod3";
            public const string PayMethod4 = "PayMethod4";
            public const string PayMethod5 = "PayMethod5";
            public const string PayMethod6 = "PayMethod6";
            public const string PayMethodOther = "PayMethodOther";
            public const string PayMethodOtherDesc = "PayMethodOtherDesc";
            public const string SupplyQuantity = "SupplyQuantity";
            public const string SupplyUnit = "SupplyUnit";
            public const string SupplyPeriod = "SupplyPeriod";
            public const string SupplyOther = "SupplyOther";
            public const string ConsignmentTerm = "ConsignmentTerm";
            public const string PackagingDesc = "PackagingDesc";
            public const string PType = "PType";
            public const string ProductTeam = "ProductTeam";
            /// <summary>
            /// Unlike the other columns, these three values start with a lower-case p. A
            /// case-sensitive match on the member spelling ProductGroupId1 would miss them.
            /// </summary>
            public const string ProductGroupId1 = "productGroupId1";
            public const string ProductGroupId2 = "productGroupId2";
            public const string ProductGroupId3 = "productGroupId3";
            public const string LocalImagePath = "LocalImagePath";
            public const string ErrorMessage = "ErrorMessage";
            public const string PublishedDate = "PublishedDate";
            public const string IsError = "IsError";
            public const string LocalGroup = "LocalGroup";
            public const string ProductStatus = "ProductStatus";
            public const string IsGoods = "IsGoods";
            public const string FobPrice = "FobPrice";
            public const string OrderUnit = "OrderUnit";
            public const string PromotionPrice = "PromotionPrice";
            public const string SaleType = "SaleType";
            public const string Moq = "Moq";
            public const string CountofOneBatch = "CountofOneBatch";
            public const string ShippingData = "ShippingData";
            public const string UnitWeight = "UnitWeight";
            public const string BoxSize = "BoxSize";
            /// <summary>
            /// The L, W and H columns are separate entries from BoxSize and BoxSizeTotal, so each
            /// must be read or written on its own.
            /// </summary>
            public const string BoxSizeL = "BoxSizeL";
            public const string BoxSizeW = "BoxSizeW";
            public const string BoxSizeH = "BoxSizeH";
            public const string BoxSizeTotal = "BoxSizeTotal";
            public const string PkgType = "PkgType";
            public const string PkgPhoto = "PkgPhoto";
            public const string ExpTemplate = "ExpTemplate";
            public const string MarketPriceSettingUniform = "MarketPriceSettingUniform";
            public const string LadderPrice = "LadderPrice";
            /// <summary>
            /// The Sam-prefixed columns sit beside their unprefixed counterparts such as
            /// ExpTemplate, BoxSizeTotal and PriceSetting, so pick the prefix deliberately.
            /// </summary>
            public const string SamExpTemplate = "SamExpTemplate";
            public const string PriceSetting = "PriceSetting";
            public const string SamBoxSizeTotal = "SamBoxSizeTotal";
            public const string SamWeight = "SamWeight";
            public const string SamPrice = "SamPrice";
            public const string SamQuantity = "SamQuantity";
            public const string Sam = "Sam";
            public const string AssuranceType = "AssuranceType";
            public const string PaymentScale = "PaymentScale";
            public const string Inventory = "Inventory";
            public const string MarketType = "MarketType";
            public const string EditorSelector = "EditorSelector";
            public const string Video = "Video";
            public const string SupportLightCustom = "SupportLightCustom";
            public const string LightCustomMoq = "LightCustomMoq";
            public const string LightCustomTime = "LightCustomTime";
            public const string LightCustomOem = "LightCustomOem";
            public const string LightCustomPriceOem = "LightCustomPriceOem";
            public const string FileNameOem = "FileNameOem";
            public const string LightCustomLogo = "LightCustomLogo";
            public const string LightCustomLogoOem = "LightCustomLogoOem";
            public const string FileNameLogo = "FileNameLogo";
            public const string SupportWholesSampling = "SupportWholesSampling";
            public const string WholesSamplingQuantity = "WholesSamplingQuantity";
            public const string WholesSamplingPrice = "WholesSamplingPrice";
            public const string WholesSamplingDescription = "WholesSamplingDescription";
            public const string SetChannelPrice = "SetChannelPrice";
            public const string ChannelPrice = "ChannelPrice";
        }
    }
}
