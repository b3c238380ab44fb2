/*
 * Turns the HTML source of a product edit page into a ProductDetail. The static Parse first checks
 * the page for edit-page markers and known refusal texts, then builds an instance that keeps both
 * the raw text for regex lookups and an HtmlAgilityPack document for XPath lookups. The instance
 * Parse reads most fields from a JSON initial-data block embedded in the page and fills the rest
 * from form inputs and inline script fragments. When the page has no systemAttr data, it fills the
 * rest from ItemAttrHelper.GetCatString with the category id and cookie session. Spot-goods
 * products and other products read different trade fields, and SKU literals are turned into JSON
 * by running them in a Jurassic script engine. Most helpers throw on missing data, and the static
 * entry point logs any failure with the page source before rethrowing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Net;
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using Jurassic;
using Newtonsoft.Json;
using DraraLin.Infrastructure;
using DraraLin.Infrastructure.Extensions;
using DraraLin.Infrastructure.HTML;
using Cylerex.Model.AliProduct;
using Cylerex.Model.Comm;
using AdvProductParser.Util;
using PluginShareLib.Model.Products;
using Cylerex.Model;
using Jurassic.Compiler;
using Jurassic.Library;


namespace AdvProductParser.Parser
{
    /// <summary>
    ///     发布新产品界面参数解析类
    /// </summary>
    internal class AliProductParser2017
    {
        #region fields
        /// <summary>
        /// Raw page text; the regex-based helpers search this rather than the parsed document.
        /// </summary>
        private string _src;
        /// <summary>
        /// Parsed once in the constructor and used for the id, name and textarea lookups.
        /// </summary>
        private HtmlDocument _doc;
        /// <summary>
        /// The single result object; Parse, ReadOemAndLogoPhoto and ReadPayMethod all write into
        /// it, so calling Parse twice on one instance fills the same object again.
        /// </summary>
        private ProductDetail  pd;
        /// <summary>
        /// Only used when the page lacks systemAttr data, as the session handed to
        /// ItemAttrHelper.GetCatString.
        /// </summary>
        private CookieContainer _session;
        #endregion
        #region ctors

        /// <summary>
        /// Does no validation; the static Parse checks the page markers before constructing.
        /// </summary>
        public AliProductParser2017(string src, CookieContainer session)
        {
            _src = src;
            _session = session;
            _doc = new HtmlDocument();
            _doc.LoadHtml(src);
            pd = new ProductDetail();
        }
        #endregion
        #region methods

        /// <summary>
        /// 解析大贸或小贸新发布页面的公共参数
        /// </summary>
        /// <param name="src"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        public static ProductDetail Parse(string src, CookieContainer session)
        {
            // A page counts as an edit page only when both marker texts are present; otherwise the
            // more specific refusal texts are tested first and the generic "may be under review"
            // error is the fallback.
            if (!src.Contains("修改产品")||!src.Contains("重选类目"))
            {
                if (src.Contains("该产品不存在"))
                {
                    throw new Exception("该产品不存在!");
                }
                if (src.Contains("为了保障展示的有效性，顶级展位产品不允许编辑或删除"))
                {
                    throw new Exception("顶级展位产品不允许编辑");
                }
                throw new Exception("无法下载产品信息，可能在审核中!");
            }
            try
            {
                var parser = new AliProductParser2017(src, session);
                return parser.Parse();
            }
            catch (Exception e)
            {
                // Logs the message, stack trace and full page source; the bare throw keeps the
                // original exception and stack for the caller.
                LogWriter.WriteTextToLogFile("导入产品失败：" + e.Message + ":" + e.StackTrace + "\r\n" + src);
                throw;
            }
        }

        public ProductDetail Parse()
        {
            // Every later `cr.Common.Fields` and `cr.TradeInfo` access depends on this result, so
            // the embedded initial-data JSON block must be on the page; without it this throws.
            var cr = GetPostPageCommonData(_src);
            pd.ServerId = cr.Common.Fields.Id.Value;
            pd.CommonCategoryId = cr.Common.Fields.CategoryId.Value;
            // Category name, product name and group name come from the form inputs' value
            // attributes, not from the JSON block; each lookup throws if the element or its value
            // attribute is missing.
            pd.CommonCategoryName = GetPropertyValueById(_doc, "commonCategoryName", "类目名称");
            pd.PType = cr.Common.Fields.RepositoryType.Value;
            pd.Name = GetPropertyValueById(_doc, "productName", "产品名称");
            pd.Keyword = cr.Common.Fields.Keyword.Value.HtmlDecode();
            pd.Keyword2 = cr.Common.Fields.Keywords2.Value.HtmlDecode();
            pd.Keyword3 = cr.Common.Fields.Keywords3.Value.HtmlDecode();
            pd.ProductTeam = GetPropertyValueById(_doc, "productTeamInputBox", "产品组名称");
            pd.ProductGroupId1 = cr.Common.Fields.GroupId1.Value;
            pd.ProductGroupId2 = cr.Common.Fields.GroupId2.Value;
            pd.ProductGroupId3 = cr.Common.Fields.GroupId3.Value;
            // Order matters: CommonCategoryId must already be set because it is the fallback
            // lookup key, and Model is derived from the fixed PAttr on the next line.
            pd.PAttr = ItemAttrHelper.FixPattr(ParseSystemAttribute(_src, pd.CommonCategoryId, _session));
            pd.Model = ItemAttrHelper.GetModel(pd.PAttr);
            #region skudata
            // SKU fields are filled whatever the market type; the SKU warning at the end of Parse
            // checks the same two trade-info strings.
            SetSkuData(cr, pd);
            #endregion skudata
            // Custom attributes become a JSON array of name/value pairs, "[]" when the page has
            // none.
            pd.PCAttr = JsonConvert.SerializeObject(GetCustomAttr(_src));
            pd.PImg = GetProductImage(_src);
            pd.EditorSelector = GetRadioValue(_doc, "editorselector", "编辑器类型");
            // Any double-quoted value starting with // gains an http: prefix, on top of the src
            // replacement already done inside GetPropertyValueByTextarea.
            pd.PDesc = GetPropertyValueByTextarea(_doc, "productDescriptionTemp", "详细描述").Replace("\"//", "\"http://");
            pd.Video = cr.Common.Fields.PostVideo.Value.HtmlDecode();
            // An empty JSON object "{}" is stored as an empty string so callers see no video.
            if (pd.Video == "{}")
            {
                pd.Video = "";
            }
            pd.DetVideo = cr.Common.Fields.DetVideo.Value;
            if (pd.DetVideo == "{}")
            {
                pd.DetVideo = "";
            }
            pd.MarketType = cr.Common.Fields.MarketType.Value;
            // "goods" marks spot goods, as the inline comment says; every other market type,
            // including a missing one, takes the else branch with FOB-style trade fields.
            if (pd.MarketType == "goods")//现货
            {
                pd.OrderUnit = cr.Common.Fields.QuantityUnit.Value;
                // Any sale type other than "normal" is treated as "batch", and only then is the
                // batch quantity read.
                pd.SaleType = cr.Common.Fields.SaleType.Value == "normal" ? "normal" : "batch";
                if (pd.SaleType == "batch")
                {
                    pd.CountofOneBatch = cr.Common.Fields.BatchNum.Value;
                }
                pd.MarketPriceSettingUniform = cr.TradeInfo.PriceType;
                pd.LadderPrice = GetLadderPrice(cr.TradeInfo.LadderPrice);
                pd.Inventory = cr.Common.Fields.Inventory.Value;
                pd.PaymentScale = cr.Common.Fields.DownPaymentRate.Value;
                pd.AssuranceType = cr.Common.Fields.AssuranceType.Value;
                pd.BoxSize = cr.Common.Fields.UnitSelectBy.Value;
                // "size" means dimensions were entered as length, width and height; otherwise the
                // single total volume value is used.
                if (pd.BoxSize == "size")
                {
                    ReadBoxSizeByLwh(cr.Common.Fields.UnitSize.Value, pd);
                }
                else
                {
                    pd.BoxSizeTotal = cr.Common.Fields.UnitVolume.Value;
                }
                pd.UnitWeight = cr.Common.Fields.UnitWeight.Value;
                pd.PkgType = GetPkgType(_src);
                pd.PkgPhoto = GetPkgPhoto(_src);
                pd.ExpTemplate = cr.Common.Fields.FtNum.Value;
                pd.ShippingData = cr.Common.Fields.BbShippingDate.Value;
                pd.SupportLightCustom = cr.Common.Fields.IsLightCustom.Value;
                pd.LightCustomMoq = cr.Common.Fields.CustomMoq.Value;
                pd.LightCustomTime = cr.Common.Fields.CustomTime.Value;
                pd.LightCustomPriceOem = cr.Common.Fields.PriceOem.Value;
                pd.LightCustomLogoOem = cr.Common.Fields.PriceLogo.Value;
                // The OEM and logo flags come from whether their price fields are non-empty; they
                // must be set before ReadOemAndLogoPhoto, which checks them.
                pd.LightCustomOem = !string.IsNullOrEmpty(pd.LightCustomPriceOem);
                pd.LightCustomLogo = !string.IsNullOrEmpty(pd.LightCustomLogoOem);
                // Throws when the page has no specialService script block, so spot-goods pages
                // need it even without light customization.
                ReadOemAndLogoPhoto();
                pd.SupportWholesSampling = cr.Common.Fields.MarketSampleType.Value;
                pd.WholesSamplingQuantity = cr.Common.Fields.MarketSamplingQuantity.Value;
                pd.WholesSamplingPrice = cr.Common.Fields.MarketSamplingPrice.Value;
                pd.WholesSamplingDescription = cr.Common.Fields.MarketSamplingDescription.Value;
                pd.SetChannelPrice = cr.Common.Fields.IsChannel.Value;
                pd.ChannelPrice = cr.Common.Fields.ChannelPrice.Value;
                
            }//现货类产品
            else
            {
                // Anything other than "uniform" is treated as "fob"; FOB reads a price range and
                // minimum order, while uniform reads the ladder price instead.
                pd.PriceSetting = cr.TradeInfo.PriceType == "uniform" ? "uniform" : "fob";
                if (pd.PriceSetting == "fob")
                {
                    pd.MoneyType = cr.Common.Fields.MoneyType.Value;
                    pd.PriceRangeMin = cr.Common.Fields.PriceRangeMin.Value;
                    pd.PriceRangeMax = cr.Common.Fields.PriceRangeMax.Value;
                    pd.PriceUnit = cr.Common.Fields.PriceUnit.Value;
                    pd.MinOrderQuantity = cr.Common.Fields.MinOrderQuantity.Value;
                    pd.MinOrderOther = cr.Common.Fields.MinOrderOther.Value.HtmlDecode();
                }
                else
                {
                    pd.LadderPrice = GetLadderPrice(cr.TradeInfo.LadderPrice);
                }
                pd.MinOrderUnit = cr.Common.Fields.MinOrderUnit.Value;
                // Sets only the PayMethod slots whose names occur in the stored string; the others
                // are left untouched.
                ReadPayMethod(cr.Common.Fields.PaymentMethod.Value);
                pd.PayMethodOther = cr.Common.Fields.PaymentMethodOther.Value;
                pd.PayMethodOtherDesc = cr.Common.Fields.PaymentMethodOtherDesc.Value.HtmlDecode();
                pd.ConsignmentTerm = cr.Common.Fields.ConsignmentTerm.Value.HtmlDecode();
                pd.Port = cr.Common.Fields.Port.Value.HtmlDecode();
                pd.SupplyQuantity = cr.Common.Fields.SupplyQuantity.Value;
                pd.SupplyUnit = cr.Common.Fields.SupplyUnit.Value;
                pd.SupplyPeriod = cr.Common.Fields.SupplyPeriod.Value;
                pd.SupplyOther = cr.Common.Fields.SupplyOther.Value.HtmlDecode();
                pd.PackagingDesc = GetPackagingDesc(_doc);
                pd.Sam = cr.Common.Fields.SampleType.Value;
                // Sampling quantity, unit and price are read only for the "orderSample" type.
                if (pd.Sam == "orderSample")
                {
                    pd.SamQuantity = cr.Common.Fields.SamplingQuantity.Value;
                    pd.SamUnit = cr.Common.Fields.SamplingUnit.Value;
                    pd.SamPrice = cr.Common.Fields.SamplingPrice.Value;

                }
            }
            // SKU data does not stop parsing; the product is still returned, with IsError set and
            // a warning message for the caller to show.
            if (!string.IsNullOrEmpty(cr.TradeInfo.SkuAttr) || !string.IsNullOrEmpty(cr.TradeInfo.SkuConfig))
            {
                pd.ErrorMessage = "此产品可能有SKU数据，软件还不支持SKU属性，批量修改或发布前请先发一个产品测试发布后的数据是否正常。";
                pd.IsError = true;
            }
            else
            {
                pd.IsError = false;
            }
            return pd;
        }
        /// <summary>
        /// 解析轻定制数据示例图
        /// </summary>
        private void ReadOemAndLogoPhoto()
        {
            // Captures the arguments after "specialService'," up to the nearest ");", since the
            // match is lazy.
            Regex regexpath = new Regex("(?<=specialService',)[\\s\\S]*?(?=\\);)");
            if (regexpath.IsMatch(this._src))
            {
                // Each photo regex takes the text after its key up to and including the first "]",
                // i.e. the array literal as written in the script.
                Regex regexOem = new Regex("(?<=oemLightCustomPhoto':)[^\\]]+\\]");
                Regex regexLogo = new Regex("(?<=logoLightCustomPhoto':)[^\\]]+\\]");
                string s = regexpath.Match(this._src).Value;
                string oem = regexOem.IsMatch(s) ? regexOem.Match(s).Value.Trim() : "";
                string logo = regexLogo.IsMatch(s) ? regexLogo.Match(s).Value.Trim() : "";
                // Empty photo data is an error only when OEM or logo customization is flagged;
                // with neither flag set, empty strings are stored.
                if (string.IsNullOrEmpty(oem) && string.IsNullOrEmpty(logo))
                {
                    if (pd.LightCustomOem || pd.LightCustomLogo)
                    {
                        throw new Exception("轻定制类型示例图片数据错误");
                    }
                }
                pd.FileNameLogo = logo;
                pd.FileNameOem = oem;
                return;
            }
            throw new Exception("无法读取轻定制类型示例图片数据");
        }
        /// <summary>
        ///     读取发布产品界面里的公共参数
        /// </summary>
        /// <param name="src">页面源文件</param>
        /// <returns></returns>
        private static AliCommon2017Result GetPostPageCommonData(string src)
        {
            // Takes the text after the marker ending in json/initial-data"> up to the next "<",
            // i.e. the content of that data element, which is HTML-decoded before deserialization.
            Regex regex = new Regex("(?<=json/initial-data\">)[^<]+");
            if (regex.IsMatch(src))
            {
                return JsonConvert.DeserializeObject<AliCommon2017Result>(regex.Match(src).Value.Trim().HtmlDecode());
            }
            throw new System.Exception("无法读取产品公共数据");
        }
        /// <summary>
        ///     读取文本区域里的属性值
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="id">文本区域Id</param>
        /// <param name="propertyname">属性中文名称</param>
        /// <returns></returns>
        private static string GetPropertyValueByTextarea(HtmlDocument doc, string id, string propertyname)
        {
            // Matches any element with the id, not only textareas; the first match wins.
            HtmlNode node = doc.DocumentNode.SelectSingleNode(string.Format("//*[@id=\"{0}\"]", id));
            //获取属性丢失，抛出属性不存在异常。。。
            if (null == node) throw new System.Exception(string.Format("未能找到的信息：{0}", propertyname));
            // Returns the decoded inner HTML, with src attributes that start with // given an
            // http: prefix.
            return node.InnerHtml.HtmlDecode().Replace("src=\"//", "src=\"http://");
        }
        /// <summary>
        ///     读取属性值（文本或下拉列表框）
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="id"></param>
        /// <param name="propertyname"></param>
        /// <returns></returns>
        private static string GetPropertyValueById(HtmlDocument doc, string id, string propertyname)
        {
            HtmlNode node = doc.DocumentNode.SelectSingleNode(string.Format("//*[@id=\"{0}\"]", id));
            if (null == node) throw new System.Exception(string.Format("未能找到的信息：{0}", propertyname));
            // An empty value attribute counts as present and yields an empty string; only a
            // missing attribute throws.
            if (node.HasAttributes && node.Attributes.Contains("value"))
            {
                return node.Attributes["value"].Value.HtmlDecode();
            }
            //如果没有value属性，抛出属性无法读取异常。
            throw new System.Exception(string.Format("无法读取{0}", propertyname));
        }
        /// <summary>
        ///     解析系统属性串。
        /// </summary>
        /// <param name="src">页面源文件</param>
        /// <param name="cid">类目id</param>
        /// <param name="session">客户端请求会话</param>
        /// <returns>系统属性串</returns>
        private static string ParseSystemAttribute(string src, string cid, CookieContainer session)
        {
            // Any occurrence of "systemAttr" in the page selects the in-page data; only pages
            // without it fall back to the category lookup.
            if (src.Contains("systemAttr"))
            {
                return GetSystemAttr(src);
            }
            return ItemAttrHelper.GetCatString(cid, session);
        }
        /// <summary>
        ///     读取系统属性
        /// </summary>
        /// <param name="src">页面源文件</param>
        /// <returns></returns>
        private static string GetSystemAttr(string src)
        {
            // Matches one character before systemAttr and the rest of that line; the first
            // alternative stops before a line feed, so on a CRLF page the match keeps its trailing
            // carriage return.
            Match match = Regex.Match(src, ".systemAttr([^\\n]+|[^\\r]+)", RegexOptions.IgnoreCase);
            if (match.Length > 0)
            {
                string html = match.Value;
                // Takes everything after the first "=" in the matched line.
                int startIndex = html.IndexOf('=') + 1;
                string attr = string.Empty;
                // A line ending in the closing script tag has its last ten raw characters cut off
                // to drop the tag.
                if (html.Trim().ToUpper().EndsWith("</SCRIPT>"))
                {
                    attr = html.Substring(startIndex, html.Length - startIndex - 10); //systemAttr属性数据
                }
                // Worked example for a CRLF line: ".systemAttr = [1];\r" trims to end with ";",
                // the Substring drops the last raw character "\r" to give " [1];", trimmed "[1];",
                // and the check below strips the ";" to leave "[1]".
                if (html.Trim().EndsWith(";"))
                {
                    attr = html.Substring(startIndex, html.Length - startIndex - 1).Trim(); //systemAttr属性数据
                }
                if (attr.Trim().EndsWith(";"))
                {
                    attr = attr.Substring(0, attr.Length - 1).Trim();
                }
                // The extra attributes are merged into the same JSON array. For example, attr
                // "[a,b]" and fixAttr "[c]" give "[a,b" + "," + "c]" = "[a,b,c]", and attr "[]" gives
                // "[c]". When fixAttr is "[]", attr is returned unchanged.
                string fixAttr = GetFixAttr(src); //补充属性数据
                if (fixAttr == "[]")
                {
                    return attr.Trim();
                }
                return attr.Substring(0, attr.Length - 1) + (attr.Trim() == "[]" ? "" : ",") + fixAttr.Substring(1, fixAttr.Length - 1);
            }
            throw new System.Exception("无法读取产品系统属性");
        }
        /// <summary>
        ///     读取产品系统补充属性
        /// </summary>
        /// <param name="src">页面源文件</param>
        /// <returns></returns>
        private static string GetFixAttr(string src)
        {
            // Unlike GetSystemAttr, the match must include its line terminator.
            Match match = Regex.Match(src, ".fixAttr([^\\n]+\\n|[^\\r]+\\r)", RegexOptions.IgnoreCase);
            if (match.Length > 0)
            {
                //输出：fixAttr : [];
                string html = match.Value;
                // Worked example: ".fixAttr = [];\n" has "=" at index 9, so startIndex is 10; the
                // trimmed line ends with ";", Substring(10, 15 - 10 - 1) gives " [];", trimmed
                // "[];", and the next check removes the ";" to return "[]".
                int startIndex = html.IndexOf('=') + 1;
                string attr = string.Empty;
                if (html.Trim().ToUpper().EndsWith("</SCRIPT>"))
                {
                    attr = html.Substring(startIndex, html.Length - startIndex - 10);
                }
                if (html.Trim().EndsWith(";"))
                {
                    attr = html.Substring(startIndex, html.Length - startIndex - 1).Trim();
                }
                if (attr.Trim().EndsWith(";"))
                {
                    attr = attr.Substring(0, attr.Length - 1);
                }
                return attr.Trim();
            }
            throw new System.Exception("无法读取产品系统补充属性");
        }
        /// <summary>
        ///     从页面公共数据里获取sku数据,可能为空
        /// </summary>
        /// <param name="cr"></param>
        /// <param name="p"></param>
        private static void SetSkuData(AliCommon2017Result cr, ProductDetail p)
        {
            // The SKU strings are script literals; assigning them to variables in a script engine
            // and calling JSON.stringify turns them into standard JSON text.
            var sAttr = string.Format("var skuAttr={0};", cr.TradeInfo.SkuAttr);
            var sConfig = string.Format("var skuConfig={0};", cr.TradeInfo.SkuConfig);
            // One engine serves both variables, so the attribute and config scripts share a global
            // scope.
            var scriptengine=new ScriptEngine();
            // Empty attribute data gives an empty string, while empty config data gives "[]".
            if (string.IsNullOrEmpty(cr.TradeInfo.SkuAttr))
            {
                p.SkuColorAttr = "";
            }
            else
            {
                scriptengine.Execute(sAttr);
                p.SkuColorAttr = scriptengine.Evaluate<string>("JSON.stringify(skuAttr)");
            }
            if (string.IsNullOrEmpty(cr.TradeInfo.SkuConfig))
            {
                p.SkuValues = "[]";
            }
            else
            {
                scriptengine.Execute(sConfig);
                string skuconfig= scriptengine.Evaluate<string>("JSON.stringify(skuConfig)");
                // Only SkuHelper.ParseSkuConfig failures are logged here; script errors from
                // Execute or Evaluate above propagate without this log.
                try
                {
                    // A config that stringifies to an empty array skips SkuHelper entirely.
                    if (skuconfig=="[]")
                    {
                        p.SkuValues = "[]";
                    }
                    else
                    {
                        p.SkuValues = SkuHelper.ParseSkuConfig(skuconfig);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.WriteTextToLogFile(string.Format("解析sku数据失败：{0},{1}", ex.Message, ex.StackTrace));
                    throw;
                }
            }
        }
       
        /// <summary>
        ///     读取自定义的产品属性
        /// </summary>
        /// <param name="src">页面源文件</param>
        /// <returns></returns>
        private static NameValue[] GetCustomAttr(string src)
        {
            try
            {
                // Each table row whose opening tag mentions custom-attr-item is one attribute; the
                // lazy match ends each row at its first "</tr>".
                MatchCollection mc = Regex.Matches(src, "<tr[^>]+custom-attr-item[\\s\\S]*?</tr>", RegexOptions.IgnoreCase);
                if (mc.Count > 0)
                {
                    NameValue[] customattrs = new NameValue[mc.Count];
                    for (int i = 0; i < mc.Count; i++)
                    {
                        string custom = mc[i].Value;
                        // The first "_fmp.pr._0.u" tag in the row gives the name and the first
                        // "_fmp.pr._0.us" tag gives the value; a row missing either makes the [0]
                        // indexing fail, and the whole read fails with the message below.
                        customattrs[i] = new NameValue(HTMLparser.GetAttr(HTMLparser.GetTagByName(custom, "_fmp.pr._0.u")[0], "value", true),
                                       HTMLparser.GetAttr(HTMLparser.GetTagByName(custom, "_fmp.pr._0.us")[0], "value", true));
                    }
                    return customattrs;
                }
                return new NameValue[0];
            }
            catch
            {
                throw new System.Exception("无法读取产品自定义属性");
            }
        }
        /// <summary>
        ///     读取产品图片信息
        /// </summary>
        /// <param name="src">页面源文件</param>
        /// <returns></returns>
        private static string GetProductImage(string src)
        {
            // Accepts either "imageObjects = " or "imageObjects=" and takes everything up to the
            // first ";", which is a script object literal rather than JSON.
            Regex regex = new Regex("(?<=imageObjects( = |=))[^\\;]+", RegexOptions.IgnoreCase);
            if (regex.IsMatch(src))
            {
                return regex.Match(src).Value.Replace("fileFlag", "\"fileFlag\"").Replace("'//", "'http://").Replace(
                "fileURL", "\"fileURL\"").Replace("fileSavePath", "\"fileSavePath\"").Replace("fileName", "\"fileName\"").Replace(
                    "imgURL", "\"imgURL\"").Replace("fileSrcOrder", "\"fileSrcOrder\"").Replace("fileDestOrder", "\"fileDestOrder\"").Replace(
                    "fileId", "\"fileId\"").Replace("isError", "\"isError\"").Replace("fileMd5", "\"fileMd5\"").Replace(
                    "fileSize", "\"fileSize\"").Replace("fileHeight", "\"fileHeight\"").Replace("fileWidth", "\"fileWidth\"").Replace(
                    "\'", "\"");
            }
            // Unlike most helpers, a missing image block yields an empty string instead of an
            // exception.
            return string.Empty;
        }
        /// <summary>
        ///     读取单选框的值
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="name">单选框节点名</param>
        /// <param name="propertyname">属性中文名</param>
        /// <returns>单选框选中的值，若无法获取，抛出异常</returns>
        private static string GetRadioValue(HtmlDocument doc, string name, string propertyname)
        {
            // Selects the first element with that name that carries a checked attribute, i.e. the
            // selected radio button.
            HtmlNode node = doc.DocumentNode.SelectSingleNode(string.Format("//*[@name=\"{0}\"][@checked]", name));
            if (null != node)
            {
                return node.Attributes["value"].Value;
            }
            throw new Exception(string.Format("无法获取{0}。", propertyname));
        }
        /// <summary>
        ///     读取ladderPrice信息，和ProductManageAPI.DownLoadLadderPriceModel对象互相转化
        /// </summary>
        /// <param name="json">sLadderPrice数据</param>
        /// <returns>序列化后的sLadderPrice数据，若无数据，返回"[]"</returns>
        private static string GetLadderPrice(string json)
        {
            // Null or empty input is handled as an empty JSON array.
            if (string.IsNullOrEmpty(json))
            {
                json = "[]";
            }
            // Each downloaded ladder row is converted through the LadderPriceModel constructor and
            // re-serialized; a JSON "null" or an empty array both yield "[]".
            DownLoadLadderPriceModel[] dts = JsonConvert.DeserializeObject<DownLoadLadderPriceModel[]>(json);
            if (null != dts && dts.Length > 0)
            {
                return JsonConvert.SerializeObject(dts.Select(dlm => new LadderPriceModel(dlm)).ToArray());
            }
            return "[]";
        }
        /// <summary>
        ///     从页面中获取物流信息 包装尺寸 如6,9,7
        /// </summary>
        /// <param name="src">长宽高数据</param>
        /// <param name="p">产品对象</param>
        private static void ReadBoxSizeByLwh(string src, ProductDetail p)
        {
            if (string.IsNullOrEmpty(src)) return;
            // Example: "6,9,7" sets L=6, W=9, H=7; empty entries are dropped, so "6,,9,7" gives
            // the same result, and entries after the third are ignored.
            String[] bz = src.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (bz.Length >= 3)
            {
                p.BoxSizeL = bz[0];
                p.BoxSizeW = bz[1];
                p.BoxSizeH = bz[2];
            }
            else
            {
                // Fewer than three values only logs; the three box fields keep whatever they held
                // before.
                LogWriter.WriteTextToLogFile("下载产品过程中解析物流信息时，每件长宽高信息无法读取。data:" + src);
            }
        }
        /// <summary>
        ///     读取包装类型 
        /// </summary>
        /// <param name="src">页面源文件</param>
        private static string GetPkgType(string src)
        {
            // When the pkg-type lookup returns an empty string, the result is an empty string
            // rather than an exception.
            string sPkgTypecode = HTMLparser.GetTextareabyId(src, "pkg-type");
            if (sPkgTypecode != String.Empty)
            {
                string s = HTMLparser.GetInnertext(sPkgTypecode);
                if (!string.IsNullOrEmpty(s))
                {
                    // Decodes entities and turns Windows line endings into "\n".
                    s = s.HtmlDecode().Replace("\r\n", "\n");
                }
                return s;
            }
            return "";
        }
        /// <summary>
        ///     读取包装照片
        /// </summary>
        /// <param name="src">页面源文件</param>
        private static string GetPkgPhoto(string src)
        {
            // Takes the text after "packagePhoto:" up to and including the first "]".
            Regex regex = new Regex(@"(?<=packagePhoto:)[^\]]+[\]]", RegexOptions.IgnoreCase);
            if (regex.IsMatch(src))
            {
                return regex.Match(src).Value.Trim();
            }
            // A spot-goods page without packagePhoto data cannot be parsed, because this throws.
            throw new System.Exception("无法获取包装图片信息。");
        }

        /// <summary>
        ///     读取交易方式 
        /// </summary>
        /// <param name="src">交易方式数据</param>
        private void ReadPayMethod(string src)
        {
            const string s1 = "L/C";
            const string s2 = "D/A";
            const string s3 = "D/P";
            const string s4 = "T/T";
            const string s5 = "Western Union";
            const string s6 = "MoneyGram";
            // Each check is an independent substring test, so order in the source string does not
            // matter; for example "T/T,L/C" sets PayMethod1 to "L/C" and PayMethod4 to "T/T".
            if (src.Contains(s1))
            {
                pd.PayMethod1 = s1;
            }
            if (src.Contains(s2))
            {
                pd.PayMethod2 = s2;
            }
            if (src.Contains(s3))
            {
                pd.PayMethod3 = s3;
            }
            if (src.Contains(s4))
            {
                pd.PayMethod4 = s4;
            }
            if (src.Contains(s5))
            {
                pd.PayMethod5 = s5;
            }
            if (src.Contains(s6))
            {
                pd.PayMethod6 = s6;
            }
        }
        /// <summary>
        ///     读取常规包装描述
        /// </summary>
        /// <param name="doc">文档对象</param>
        private static string GetPackagingDesc(HtmlDocument doc)
        {
            // Reads the packagingDesc element through GetPropertyValueByTextarea, which throws if
            // it is missing, then turns CRLF line endings into LF.
            return GetPropertyValueByTextarea(doc, "packagingDesc", "常规包装").HtmlDecode().Replace("\r\n", "\n");
     
        }
        #endregion
    }
}
