/*
 * Turns the HTML source of a product edit page into a ProductDetail. The static Parse checks page
 * markers, then builds an instance that loads the HTML once and fills a single ProductDetail field
 * by field. The values come from two JSON script blocks (common fields and trade info), from
 * elements looked up by id or name, and from regex matches on raw script text. Which fields are
 * read depends on the market type: "goods" pages read batch, logistics and light-custom data,
 * while other pages read price, payment, supply and sample data. Most lookups throw with a message
 * when their data is absent, so one missing element fails the whole parse.
 */
using System;
using System.Linq;
using HtmlAgilityPack;
using Jurassic;
using Newtonsoft.Json;
using Cylerex.Model.AliProduct;
using Newtonsoft.Json.Linq;
using Cylerex.Model.Comm;
using PluginShareLib.Model.Products;
using DraraLin.Infrastructure.Extensions;
using System.Net;
using System.Text.RegularExpressions;
using DraraLin.Infrastructure;
using DraraLin.Infrastructure.HTML;
using AdvProductParser.Util;

namespace AdvProductParser.Parser
{
    /// <summary>
    /// Holds the page source, its parsed HTML tree, the cookie session and the record being filled;
    /// each call of the static Parse builds a fresh instance for one page.
    /// </summary>
    class AliProductParser2016
    {
        string _src;
        HtmlDocument _doc;
        /// <summary>
        /// Written by Parse and by the instance helpers ReadOemAndLogoPhoto and ReadPayMethod,
        /// which rely on values Parse has set before calling them.
        /// </summary>
        ProductDetail pd;
        CookieContainer _session;
        

        /// <summary>
        /// The HTML is parsed once here, so every by-id and by-name lookup reuses the same tree
        /// instead of reparsing the source.
        /// </summary>
        public AliProductParser2016(string src, CookieContainer session)
        {
            _src = src;
            _session = session;
            _doc = new HtmlDocument();
            _doc.LoadHtml(src);
            pd = new ProductDetail();
        }


        public static ProductDetail Parse(string src, CookieContainer session)
        {

            // Both edit-form markers must be present. Without them the text is checked for two
            // known notices to pick a specific error, with a generic error as the fallback.
            if (!src.Contains("修改产品") || !src.Contains("重选类目"))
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
                return new AliProductParser2016(src,session).Parse();
            }
            catch (Exception ex)
            {
                // Logs the message, stack and the full page source, then rethrows with "throw;" so
                // the caller still gets the original exception and stack.
                DraraLin.Infrastructure.LogWriter.WriteTextToLogFile("导入产品失败：" + ex.Message + ":" + ex.StackTrace + "\r\n" + src);
                throw;
            }
        }

        public ProductDetail Parse()
        {
            // Both helpers throw when their script block is missing, so a page without either
            // block fails here with that message.
            AliCommonResult commonData = GetPostPageCommonData(_src);
            AliTradeInfoResult tradeInfoData = GetPostPageTradeInfoData(_src);
            var fields = commonData.Common.Fields;
            AliTradeInfo tradeInfo = tradeInfoData.TradeInfo;

            // Common-block fields are read through their Value member, while the category name,
            // product name and product group come from input elements on the page.
            pd.ServerId = fields.Id.Value;
            pd.CommonCategoryId = fields.CategoryId.Value;
            pd.CommonCategoryName = GetPropertyValueById(_doc, "commonCategoryName", "类目名称");
            pd.PType = fields.RepositoryType.Value;
            pd.Name = GetPropertyValueById(_doc, "productName", "产品名称");
            pd.Keyword = fields.Keyword.Value.HtmlDecode();
            pd.Keyword2 = fields.Keywords2.Value.HtmlDecode();
            pd.Keyword3 = fields.Keywords3.Value.HtmlDecode();
            pd.ProductTeam = GetPropertyValueById(_doc, "productTeamInputBox", "产品组名称");
            pd.ProductGroupId1 = fields.GroupId1.Value;
            pd.ProductGroupId2 = fields.GroupId2.Value;
            pd.ProductGroupId3 = fields.GroupId3.Value;
            // CommonCategoryId must already be set because it feeds the attribute lookup, and
            // PAttr must be set before Model, which is derived from it.
            pd.PAttr = ItemAttrHelper.FixPattr(ParseSystemAttribute(_src, pd.CommonCategoryId, _session));
            pd.Model = ItemAttrHelper.GetModel(pd.PAttr);
            SetSkuData(tradeInfoData, pd);
            // Custom attributes are stored as a JSON array of name/value pairs; a page with no
            // custom rows gives "[]".
            pd.PCAttr = JsonConvert.SerializeObject(GetCustomAttr(_src));
            pd.PImg = GetProductImage(_src);
            pd.EditorSelector = GetRadioValue(_doc, "editorselector", "编辑器类型");
            pd.PDesc = GetPropertyValueByTextarea(_doc, "productDescriptionTemp", "详细描述").Replace("\"//", "\"http://");
            pd.Video = fields.PostVideo.Value.HtmlDecode();
            // An empty JSON object means no video, so it is stored as an empty string.
            if (pd.Video == "{}")
            {
                pd.Video = "";
            }

            pd.MarketType = fields.MarketType.Value;
            if (pd.MarketType == "goods")
            {
                pd.OrderUnit = fields.QuantityUnit.Value;
                // Any sale type other than "normal" is stored as "batch", and only then is the
                // batch size read.
                pd.SaleType = fields.SaleType.Value == "normal" ? "normal" : "batch";
                if (pd.SaleType == "batch")
                {
                    pd.CountofOneBatch = fields.BatchNum.Value;
                }
                pd.MarketPriceSettingUniform = tradeInfo.PriceType;
                pd.LadderPrice = GetLadderPrice(tradeInfo.LadderPrice);
                pd.Inventory = fields.Inventory.Value;
                pd.PaymentScale = fields.DownPaymentRate.Value;
                pd.AssuranceType = fields.AssuranceType.Value;

                // "size" means dimensions were entered per side and are split into length, width
                // and height; any other value means a total volume was entered.
                pd.BoxSize = fields.UnitSelectBy.Value;
                if (pd.BoxSize == "size")
                {
                    ReadBoxSizeByLwh(fields.UnitSize.Value, pd);
                }
                else
                {
                    pd.BoxSizeTotal = fields.UnitVolume.Value;
                }
                pd.UnitWeight = fields.UnitWeight.Value;
                pd.PkgType = GetPkgType(_src);
                pd.PkgPhoto = GetPkgPhoto(_src);
                pd.ExpTemplate = fields.FtNum.Value;
                pd.ShippingData = fields.BbShippingDate.Value;

                pd.SupportLightCustom = fields.IsLightCustom.Value;
                pd.LightCustomMoq = fields.CustomMoq.Value;
                pd.LightCustomTime = fields.CustomTime.Value;
                pd.LightCustomPriceOem = fields.PriceOem.Value;
                pd.LightCustomLogoOem = fields.PriceLogo.Value;
                // These flags must be set before ReadOemAndLogoPhoto, which uses them to decide
                // whether missing sample photos are an error.
                pd.LightCustomOem = !string.IsNullOrEmpty(pd.LightCustomPriceOem);
                pd.LightCustomLogo = !string.IsNullOrEmpty(pd.LightCustomLogoOem);
                ReadOemAndLogoPhoto();

                pd.SupportWholesSampling = fields.MarketSampleType.Value;
                pd.WholesSamplingQuantity = fields.MarketSamplingQuantity.Value;
                pd.WholesSamplingPrice = fields.MarketSamplingPrice.Value;
                pd.WholesSamplingDescription = fields.MarketSamplingDescription.Value;
                pd.SetChannelPrice = fields.IsChannel.Value;
                pd.ChannelPrice = fields.ChannelPrice.Value;
            }
            else
            {
                // Any price type other than "uniform" is treated as "fob". FOB reads a price range
                // and a minimum order, while uniform stores the ladder price instead.
                pd.PriceSetting = tradeInfo.PriceType == "uniform" ? "uniform" : "fob";
                if (pd.PriceSetting == "fob")
                {
                    pd.MoneyType = fields.MoneyType.Value;
                    pd.PriceRangeMin = fields.PriceRangeMin.Value;
                    pd.PriceRangeMax = fields.PriceRangeMax.Value;
                    pd.PriceUnit = fields.PriceUnit.Value;
                    pd.MinOrderQuantity = fields.MinOrderQuantity.Value;
                    pd.MinOrderOther = fields.MinOrderOther.Value.HtmlDecode();
                }
                else
                {
                    pd.LadderPrice = GetLadderPrice(tradeInfo.LadderPrice);
                }
                pd.MinOrderUnit = fields.MinOrderUnit.Value;

                // Sets the fixed payment-method slots from the comma-separated list in the page.
                ReadPayMethod(fields.PaymentMethod.Value);
                pd.PayMethodOther = fields.PaymentMethodOther.Value;
                pd.PayMethodOtherDesc = fields.PaymentMethodOtherDesc.Value.HtmlDecode();
                pd.ConsignmentTerm = fields.ConsignmentTerm.Value.HtmlDecode();
                pd.Port = fields.Port.Value.HtmlDecode();

                pd.SupplyQuantity = fields.SupplyQuantity.Value;
                pd.SupplyUnit = fields.SupplyUnit.Value;
                pd.SupplyPeriod = fields.SupplyPeriod.Value;
                pd.SupplyOther = fields.SupplyOther.Value.HtmlDecode();
                pd.PackagingDesc = GetPackagingDesc(_doc);

                pd.Sam = fields.SampleType.Value;
                // Sample quantity, unit and price are only read for paid samples ("orderSample");
                // other sample types leave them unset.
                if (pd.Sam == "orderSample")
                {
                    pd.SamQuantity = fields.SamplingQuantity.Value;
                    pd.SamUnit = fields.SamplingUnit.Value;
                    pd.SamPrice = fields.SamplingPrice.Value;
                }
            }

            // A non-empty sku attribute list or a sku config other than an empty array marks the
            // record as a possible variant product. The record is still returned, but IsError is
            // set so the caller can warn before a bulk edit.
            if (tradeInfo.SkuAttr.Length != 0 || (tradeInfo.SkuConfig != null && JsonConvert.SerializeObject(tradeInfo.SkuConfig) != "[]"))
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
        /// Finds the script call that follows "specialService'," up to the next ");" and takes the
        /// OEM and logo photo lists from it. A goods page without that call always throws. A page
        /// where neither list is found throws only when a light-custom price was set.
        /// </summary>
        private void ReadOemAndLogoPhoto()
        {
            //特殊产品属性，轻定制选择类型和价格 和 示例图片
            //不兼容20180524之前的数据
            Regex regSpecialService = new Regex("(?<=specialService',)[\\s\\S]*?(?=\\);)");
            if (regSpecialService.IsMatch(_src))
            {
                // Each pattern takes the text after its key up to and including the first ']'. For
                // example, oemLightCustomPhoto': ['a.jpg'] yields ['a.jpg'] after trimming.
                Regex regOem = new Regex("(?<=oemLightCustomPhoto':)[^\\]]+\\]");
                Regex regLogo = new Regex("(?<=logoLightCustomPhoto':)[^\\]]+\\]");

                string scriptSpecial = regSpecialService.Match(_src).Value;

                string strOem = regOem.IsMatch(scriptSpecial) ? regOem.Match(scriptSpecial).Value.Trim() : "";
                string strLogo = regLogo.IsMatch(scriptSpecial) ? regLogo.Match(scriptSpecial).Value.Trim() : "";
                if (string.IsNullOrEmpty(strOem) && string.IsNullOrEmpty(strLogo))
                {
                    if (pd.LightCustomOem || pd.LightCustomLogo) throw new Exception("轻定制类型示例图片数据错误");
                }
                pd.FileNameLogo = strLogo;
                pd.FileNameOem = strOem;
            }
            else
            {
                throw new Exception("无法读取轻定制类型示例图片数据");
            }

        }
        
        #region Common Function

        /// <summary>
        /// Reads the JSON inside the script tag marked data-module="post-form-common" and
        /// deserializes it. A page without that tag throws.
        /// </summary>
        private static AliCommonResult GetPostPageCommonData(string src)
        {
            const string pattern = "(?<=data-module=\"post-form-common\">)[\\s\\S]*?(?=</script>)";
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);

            if (regex.IsMatch(src))
            {
                string jsonData = regex.Match(src).Value.Trim();
                // Doubles every backslash that stands alone between two non-backslash characters,
                // e.g. a\b becomes a\\b. The JSON reader then sees a literal backslash instead of
                // an escape. Backslash pairs already doubled are left unchanged because neither
                // side of a pair matches.
                jsonData = Regex.Replace(jsonData, @"(?<=[^\\])\\(?=[^\\])", "\\\\", RegexOptions.Singleline);
                return JsonConvert.DeserializeObject<AliCommonResult>(jsonData);
            }
            throw new Exception("无法读取产品公共数据");
        }
        /// <summary>
        /// Unlike the common block, this JSON is deserialized as is. AliTradeInfo marks most
        /// members Required.Always, so a block missing any of them fails with a Json.NET
        /// serialization error.
        /// </summary>
        private static AliTradeInfoResult GetPostPageTradeInfoData(string src)
        {
            const string pattern = "(?<=data-module=\"post-form-tradeinfo\">)[\\s\\S]*?(?=</script>)";
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);

            if (regex.IsMatch(src))
            {
                string jsonData = regex.Match(src).Value.Trim();
                return JsonConvert.DeserializeObject<AliTradeInfoResult>(jsonData);
            }
            throw new Exception("无法读取产品交易数据");
        }

        private static string GetPropertyValueByTextarea(HtmlDocument doc, string id, string propertyname)
        {
            HtmlNode node = doc.DocumentNode.SelectSingleNode(string.Format("//*[@id=\"{0}\"]", id));
            if (node == null)
            {
                throw new Exception(string.Format("未能找到的信息：{0}", propertyname));
            }

            return node.InnerHtml.HtmlDecode().Replace("src=\"//", "src=\"http://");
        }

        /// <summary>
        /// Requires both the element and its value attribute, throwing a different message for each
        /// case. The attribute value is HTML-decoded before it is returned.
        /// </summary>
        private static string GetPropertyValueById(HtmlDocument doc, string id, string propertyname)
        {
            HtmlNode node = doc.DocumentNode.SelectSingleNode(string.Format("//*[@id=\"{0}\"]", id));
            if (node == null)
            {
                throw new Exception(string.Format("未能找到的信息：{0}", propertyname));
            }
            if (node.HasAttributes&&node.Attributes.Contains("value"))
            {
                return node.Attributes["value"].Value.HtmlDecode();
            }
            else
            {
                throw new Exception(string.Format("无法读取{0}", propertyname));
            }
        }

        /// <summary>
        /// Attributes embedded in the page are preferred. Only when the page has no "systemAttr"
        /// text is the session used, to fetch them by category id.
        /// </summary>
        private static string ParseSystemAttribute(string src, string cid, CookieContainer session)
        {
            if (src.Contains("systemAttr"))
            {
                return GetSystemAttr(src);
            }
            else
            {
                return ItemAttrHelper.GetCatString(cid,session);
            }
        }

        /// <summary>
        /// Captures the line holding "systemAttr", strips the assignment and trailing terminator,
        /// and appends the supplementary attributes from the fixAttr line. GetFixAttr throws when
        /// that line is absent, so both must exist.
        /// </summary>
        private static string GetSystemAttr(string src)
        {
            Match matchsysField = Regex.Match(src, @".systemAttr([^\n]+|[^\r]+)", RegexOptions.IgnoreCase);
            if (matchsysField.Length > 0)
            {
                string script = matchsysField.Value;
                // The value starts after the first '='. For example, "x.systemAttr = [1];" yields
                // "[1]".
                int indexattr = script.IndexOf('=') + 1;

                string attr = string.Empty;
                // A line ending in a closing script tag loses its last ten characters, and a line
                // ending in ';' loses its last character.
                if (script.Trim().ToUpper().EndsWith("</SCRIPT>"))
                {
                    attr = script.Substring(indexattr, script.Length - indexattr - 10);
                }
                if (script.Trim().EndsWith(";"))
                {
                    attr = script.Substring(indexattr, script.Length - indexattr - 1).Trim();
                }
                // Catches a ';' left behind when the untrimmed line ends in '\r': the previous cut
                // then removes the '\r' rather than the semicolon, and the trim leaves the ';'
                // exposed.
                if (attr.Trim().EndsWith(";"))
                {
                    attr = attr.Substring(0, attr.Length - 1).Trim();
                }

                string fixAttr = GetFixAttr(src);
                if (fixAttr == "[]")
                {
                    return attr.Trim();
                }
                else
                {
                    // This merges two JSON arrays into one by dropping the closing bracket of the
                    // first and the opening bracket of the second. For example "[a]" and "[b]"
                    // become "[a,b]", and "[]" and "[b]" become "[b]". It assumes attr ends with ']'
                    // after trimming.
                    return attr.Substring(0, attr.Length - 1) + (attr.Trim() == "[]" ? "" : ",") + fixAttr.Substring(1, fixAttr.Length - 1);
                }
            }
            else
            {
                throw new Exception("无法读取产品系统属性");
            }
        }
        /// <summary>
        /// Works like the value extraction in GetSystemAttr, but the pattern must include a line
        /// break. The result is the trimmed value, e.g. "[]" when there is nothing to add.
        /// </summary>
        private static string GetFixAttr(string src)
        {
            Match matchFixField = Regex.Match(src, @".fixAttr([^\n]+\n|[^\r]+\r)", RegexOptions.IgnoreCase);
            if (matchFixField.Length > 0)
            {
                string script = matchFixField.Value;
                int indexattr = script.IndexOf('=') + 1;

                string attr = string.Empty;
                if (script.Trim().ToUpper().EndsWith("</SCRIPT>"))
                {
                    attr = script.Substring(indexattr, script.Length - indexattr - 10);
                }
                if (script.Trim().EndsWith(";"))
                {
                    attr = script.Substring(indexattr, script.Length - indexattr - 1).Trim();
                }
                if (attr.Trim().EndsWith(";"))
                {
                    attr = attr.Substring(0, attr.Length - 1);
                }

                return attr.Trim();
            }
            else
            {
                throw new Exception("无法读取产品系统补充属性");
            }
        }

        private static void SetSkuData(AliTradeInfoResult tradeinfo, ProductDetail p)
        {
            // Both values go through the script engine's JSON.stringify so later comparisons see
            // the engine's canonical text. A null SkuConfig (a product without skus) serialises as
            // null and, like an empty array, gives no sku values.
            string skuColor = string.Format("var skuAttr={0};", JsonConvert.SerializeObject(tradeinfo.TradeInfo.SkuAttr));
            string skuConfig = string.Format("var skuConfig={0};", JsonConvert.SerializeObject(tradeinfo.TradeInfo.SkuConfig));

            var engine = new ScriptEngine();
            engine.Execute(skuColor);
            engine.Execute(skuConfig);
            p.SkuColorAttr = engine.Evaluate<string>("JSON.stringify(skuAttr)");
            string skuConfigJson = engine.Evaluate<string>("JSON.stringify(skuConfig)");
            try
            {
                // An empty array or a null config gives "[]"; any other config is handed to
                // SkuHelper. A failure there is logged and rethrown.
                if (skuConfigJson == "[]" || skuConfigJson == "null")
                {
                    p.SkuValues = "[]";
                }
                else
                {
                    p.SkuValues = SkuHelper.ParseSkuConfig(skuConfigJson);
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteTextToLogFile(string.Format("解析sku数据失败：{0},{1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Each table row whose markup contains "custom-attr-item" yields one pair: the key comes
        /// from the first tag with the first name and the value from the first tag with the second
        /// name.
        /// </summary>
        private static NameValue[] GetCustomAttr(string src)
        {
            try
            {
                MatchCollection mc = Regex.Matches(src, "<tr[^>]+custom-attr-item[\\s\\S]*?</tr>", RegexOptions.IgnoreCase);
                if (mc.Count > 0)
                {
                    NameValue[] cv = new NameValue[mc.Count];
                    for (int i = 0; i < mc.Count; i++)
                    {
                        string sr = mc[i].Value;
                        string k = HTMLparser.GetAttr(HTMLparser.GetTagByName(sr, "_fmp.pr._0.u")[0], "value", true);
                        string v = HTMLparser.GetAttr(HTMLparser.GetTagByName(sr, "_fmp.pr._0.us")[0], "value", true);
                        cv[i] = new NameValue(k, v);
                    }
                    return cv;
                }
                return new NameValue[0];
            }
            catch
            {
                // Any failure, including a row that lacks one of the two tags, is replaced by a
                // generic exception, so the original message and stack are not kept.
                throw new Exception("无法读取产品自定义属性");
            }
        }

        /// <summary>
        /// Takes the text after "imageObjects=" or "imageObjects = " up to the first ';'. That
        /// JavaScript literal is made into JSON by quoting the known keys and turning single quotes
        /// into double quotes. A page without image data gives an empty string rather than an
        /// error.
        /// </summary>
        private static string GetProductImage(string src)
        {

            Regex regproductPictureurl = new Regex("(?<=imageObjects( = |=))[^\\;]+", RegexOptions.IgnoreCase);
            if (regproductPictureurl.IsMatch(src))
            {
                return regproductPictureurl.Match(src).Value
                .Replace("fileFlag", "\"fileFlag\"")
                .Replace("'//", "'http://")
                .Replace("fileURL", "\"fileURL\"")
                .Replace("fileSavePath", "\"fileSavePath\"")
                .Replace("fileName", "\"fileName\"")
                .Replace("imgURL", "\"imgURL\"")
                .Replace("fileSrcOrder", "\"fileSrcOrder\"")
                .Replace("fileDestOrder", "\"fileDestOrder\"")
                .Replace("fileId", "\"fileId\"")
                .Replace("isError", "\"isError\"")
                .Replace("fileMd5", "\"fileMd5\"")
                .Replace("fileSize", "\"fileSize\"")
                .Replace("fileHeight", "\"fileHeight\"")
                .Replace("fileWidth", "\"fileWidth\"")
                .Replace("'", "\"");
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds the first element with the given name that has a checked attribute and returns its
        /// value, throwing if none is checked.
        /// </summary>
        private static string GetRadioValue(HtmlDocument doc, string name, string propertyname)
        {

            HtmlNode node = doc.DocumentNode.SelectSingleNode(string.Format("//*[@name=\"{0}\"][@checked]", name));
            if (node != null)
            {
                return node.Attributes["value"].Value;
            }
            else
            {
                throw new Exception(string.Format("无法获取{0}。", propertyname));
            }
        }

        /// <summary>
        /// Null or empty input gives "[]". Otherwise each downloaded row is converted through the
        /// LadderPriceModel constructor and the array is serialized.
        /// </summary>
        private static string GetLadderPrice(DownLoadLadderPriceModel[] src)
        {
            if (src == null || src.Length == 0)
            {
                return "[]";
            }
            else
            {
                return JsonConvert.SerializeObject((from dlm in src select new LadderPriceModel(dlm)).ToArray());

            }
        }
        
        /// <summary>
        /// Splits "L,W,H", e.g. "10,20,30" gives L=10, W=20, H=30. Empty entries are dropped, so
        /// "10,,20" has only two parts: it is logged and the sizes stay unset. Entries after the
        /// third are ignored.
        /// </summary>
        private static void ReadBoxSizeByLwh(string src, ProductDetail p)
        {
            if (string.IsNullOrEmpty(src))
            {
                return;
            }
            string[] lwh = src.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (lwh.Length < 3)
            {
                DraraLin.Infrastructure.LogWriter.WriteTextToLogFile("下载产品过程中解析物流信息时，每件长宽高信息无法读取。data:" + src);
                return;
            }
            p.BoxSizeL = lwh[0];
            p.BoxSizeW = lwh[1];
            p.BoxSizeH = lwh[2];
        }

        /// <summary>
        /// Returns "" when the "pkg-type" textarea is absent. Otherwise the inner text is decoded
        /// and CRLF is turned into LF.
        /// </summary>
        private static string GetPkgType(string src)
        {
            string area = HTMLparser.GetTextareabyId(src, "pkg-type");
            if (area == string.Empty)
            {
                return "";
            }
            else
            {
                string value = HTMLparser.GetInnertext(area);
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.HtmlDecode().Replace("\r\n","\n");
                }
                return value;
            }
        }

        /// <summary>
        /// Takes the text after "packagePhoto:" up to and including the first ']'. Unlike the image
        /// list, missing package photo data throws.
        /// </summary>
        private static string GetPkgPhoto(string src)
        {
            Regex reg = new Regex("(?<=packagePhoto:)[^\\]]+[\\]]", RegexOptions.IgnoreCase);
            if (reg.IsMatch(src))
            { 
                return reg.Match(src).Value.Trim();
            }
            throw new Exception("无法获取包装图片信息。");
        }

        /*

        <script id="data_optionsPMethod" type="text/json">{"value":"L/C,D/A,D/P,T/T"}</script>
        */
        private void ReadPayMethod(string src)
        {
            // Each method is matched as a substring. For example, "L/C,T/T" sets PayMethod1 and
            // PayMethod4 and leaves the other slots as they were.
            string m1 = "L/C";
            string m2 = "D/A";
            string m3 = "D/P";
            string m4 = "T/T";
            string m5 = "Western Union";
            string m6 = "MoneyGram";

            if (src.Contains(m1))
            {
                pd.PayMethod1 = m1;
            }
            if (src.Contains(m2))
            {
                pd.PayMethod2 = m2;
            }
            if (src.Contains(m3))
            {
                pd.PayMethod3 = m3;
            }
            if (src.Contains(m4))
            {
                pd.PayMethod4 = m4;
            }
            if (src.Contains(m5))
            {
                pd.PayMethod5 = m5;
            }
            if (src.Contains(m6))
            {
                pd.PayMethod6 = m6;
            }
        }

        /// <summary>
        /// The textarea helper already decodes once, so this decodes a second time; e.g.
        /// "&amp;amp;lt;" ends as "&lt;". Line breaks are normalized to LF.
        /// </summary>
        private static string GetPackagingDesc(HtmlDocument doc)
        {
            return GetPropertyValueByTextarea(doc, "packagingDesc", "常规包装").HtmlDecode().Replace("\r\n", "\n");
        }
        #endregion
    }

    #region Data Class
    /// <summary>
    /// Shape of the common script block; its fields object supplies most of the values Parse
    /// copies.
    /// </summary>
    class AliCommonResult
    {
        [JsonProperty("common")]
        public AliCommon Common { get; set; }
    }
    class AliTradeInfoResult
    {
        [JsonProperty(PropertyName = "tradeInfo")]
        public AliTradeInfo TradeInfo { get; set; }
    }

    /// <summary>
    /// Members marked Required.Always must be present in the trade-info JSON, so their defaults
    /// only matter for instances built in code.
    /// </summary>
    class AliTradeInfo
    {
        [JsonProperty("isMarketGoodsChecked", Required = Required.Always)]
        public bool IsMarketGoodsChecked { get; set; }
        [JsonProperty("isEditMarketGoods", Required = Required.Always)]
        public bool IsEditMarketGoods { get; set; }
        [JsonProperty("marketGoodsLimitProducts", Required = Required.Always)]
        public long MarketGoodsLimitProducts { get; set; }
        [JsonProperty("marketGoodsProducts", Required = Required.Always)]
        public long MarketGoodsProducts { get; set; }
        [JsonProperty("isShowMarketGoodsForm", Required = Required.Always)]
        public bool IsShowMarketGoodsForm { get; set; }
        [JsonProperty("priceType", Required = Required.Always)]
        public string PriceType { get; set; } = "";
        [JsonProperty("assuranceStatus", Required = Required.Always)]
        public string AssuranceStatus { get; set; } = "ON";
        [JsonProperty("canPostMarketGoods", Required = Required.Always)]
        public bool CanPostMarketGoods { get; set; } = true;
        [JsonProperty("canPostSourcing", Required = Required.Always)]
        public bool CanPostSourcing { get; set; } = true;

        /// <summary>
        /// Not required. When the key is absent the empty default stays, so the length check in
        /// Parse is not given null.
        /// </summary>
        [JsonProperty("skuAttr")]
        public SkuAttr[] SkuAttr { get; set; } = new SkuAttr[] { };
        /// <summary>
        /// Kept as an untyped object so any JSON shape is accepted; Parse and SetSkuData serialize
        /// it back to text to test for "[]" or null.
        /// </summary>
        [JsonProperty("skuConfig")]
        public object SkuConfig { get; set; }
        [JsonProperty("ladderPrice", Required = Required.Always)]
        public DownLoadLadderPriceModel[] LadderPrice { get; set; } = new DownLoadLadderPriceModel[] { };

    }

    /// <summary>
    /// Pairs the common block with a differently typed trade-info object and a category object, all
    /// read from one JSON document.
    /// </summary>
    class AliCommon2017Result
    {
        [JsonProperty("common")]
        public AliCommon Common { get; set; }
        [JsonProperty(PropertyName = "tradeInfo")]
        public AliTradeInfo2017 TradeInfo { get; set; }

        [JsonProperty("category")]
        public AliCategory Category { get; set; }
    }
    class AliCommon
    {
        [JsonProperty("webUserType")]
        public string WebUserType { get; set; }
        [JsonProperty("language")]
        public string Language { get; set; }
        [JsonProperty("csrfKey")]
        public string CsrfKey { get; set; }
        [JsonProperty("csrfValue")]
        public string CsrfValue { get; set; }

        [JsonProperty("quantityUnitList")]
        public AliLabelValue[] QuantityUnitList { get; set; }
        [JsonProperty("moneyTypeList")]
        public AliLabelValue[] MoneyTypeList { get; set; }
        [JsonProperty("paymentMethodList")]
        public AliLabelValue[] PaymentMethodList { get; set; }

        [JsonProperty("fields")]
        public AliField Fields { get; set; }
    }

    /// <summary>
    /// Base for entries written as {"value": ...}; AliLabelValue and AliKeyValue add one more
    /// member each.
    /// </summary>
    class AliValue
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    class AliLabelValue : AliValue
    {
        [JsonProperty("label")]
        public string Label { get; set; }
    }

    /// <summary>
    /// The JSON "key" member is mapped to a property named Label.
    /// </summary>
    class AliKeyValue : AliValue
    {
        [JsonProperty("key")]
        public string Label { get; set; }
    }
    #endregion
}
