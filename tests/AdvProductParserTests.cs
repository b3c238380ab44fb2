/*
 * Drives the product import and category attribute plug-in through the example host's Publish, as
 * the event tab would. It sends Import_AliOnlineProduct with a page's html and an empty
 * ProductDetail, and Get_AliCategroyAttribute with a category id. Page files come from
 * ShopProductParserTests.Page, and the AppFixture gives the form and AppContext shared across the
 * App collection. The tests check the filled ProductDetail fields, the failure messages in Data,
 * the repair menu item and SQL statement, and that UnLoad detaches both handlers.
 */
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cylerex.Model.AliProduct;
using DraraLin.Plugin.Model;
using PluginShareLib.Data;
using Xunit;

namespace DraraLin.Tests
{
    /// <summary>
    /// xUnit runs classes of one collection one at a time over the same fixture instance, which the
    /// UnLoad/Load tests depend on, since they change plug-in state that the other tests see.
    /// </summary>
    [Collection("App")]
    public class AdvProductParserTests
    {
        private readonly AppFixture _app;

        public AdvProductParserTests(AppFixture app)
        {
            _app = app;
        }

        private ProxyActionEventArgs Import(string html)
        {
            // A fresh ProductDetail is passed each time, because the handler fills the object it
            // is given.
            return _app.Form.Publish("Import_AliOnlineProduct", "html", html, "product", new ProductDetail());
        }

        private ProxyActionEventArgs CategoryAttributes(string id)
        {
            return _app.Form.Publish("Get_AliCategroyAttribute", "id", id);
        }

        [Fact]
        public void Imports2017GoodsPageWithSku()
        {
            var args = Import(ShopProductParserTests.Page("edit-2017-goods.html"));
            // On failure the result entry holds the message text, so the assertion prints it.
            Assert.True(args.Handled, args.Data["result"] as string);
            var p = Assert.IsType<ProductDetail>(args.Data["result"]);
            // The result is the very product object that was passed in, filled in place.
            Assert.Same(args.Data["product"], p);

            Assert.Equal("1600123", p.ServerId);
            Assert.Equal("100001", p.CommonCategoryId);
            Assert.Equal("Desk Lamps", p.CommonCategoryName);
            Assert.Equal("LED Desk Lamp & USB", p.Name);
            Assert.Equal("led lamp & light", p.Keyword);
            Assert.Equal("usb lamp", p.Keyword3);
            Assert.Equal("Lamps", p.ProductTeam);
            Assert.Equal("[{\"data\":{\"id\":\"1\",\"value\":\"型号\"},\"nodes\":[{\"data\":{\"id\":\"9\",\"value\":\"DL-1\"}}]},"
                + "{\"data\":{\"id\":\"2\",\"value\":\"Brand Name\"},\"nodes\":[{\"data\":{\"id\":\"8\",\"value\":\"Bright\"}}]}]", p.PAttr);
            // Model is read from the node under the attribute labelled 型号, DL-1 here.
            Assert.Equal("DL-1", p.Model);
            Assert.Equal("[{\"Name\":\"Power\",\"Value\":\"5W & 10W\"},{\"Name\":\"Voltage\",\"Value\":\"220V\"}]", p.PCAttr);
            Assert.Equal("[{\"fileFlag\":\"1\",\"fileURL\":\"http://img.test/a.jpg\",\"fileId\":\"11\"}]", p.PImg);
            Assert.Equal("new", p.EditorSelector);
            Assert.Equal("<p><img src=\"http://img.test/d.jpg\"></p>", p.PDesc);
            Assert.Equal("", p.Video);
            Assert.Equal("{\"videoId\":\"77\"}", p.DetVideo);

            Assert.Equal("goods", p.MarketType);
            Assert.Equal("batch", p.SaleType);
            Assert.Equal("10", p.CountofOneBatch);
            Assert.Equal("ladder", p.MarketPriceSettingUniform);
            Assert.Equal("[{\"minQuantity\":\"1\",\"maxQuantity\":\"99\",\"price\":\"10.00\"},{\"minQuantity\":\"100\",\"maxQuantity\":\"-1\",\"price\":\"8.00\"}]", p.LadderPrice);
            Assert.Equal(new[] { "10", "20", "30" }, new[] { p.BoxSizeL, p.BoxSizeW, p.BoxSizeH });
            // Fields that this page has no value for stay null rather than empty.
            Assert.Null(p.BoxSizeTotal);
            Assert.Equal("Carton & foam", p.PkgType);
            Assert.Equal("['//img.test/p.jpg']", p.PkgPhoto);
            Assert.True(p.LightCustomOem);
            Assert.False(p.LightCustomLogo);
            Assert.Equal("['//img.test/oem.jpg']", p.FileNameOem);
            Assert.Equal("sample box", p.WholesSamplingDescription);
            Assert.Null(p.PriceSetting);

            Assert.Equal("[{\"data\":{\"id\":\"100\",\"value\":\"Color\"},\"nodes\":[{\"data\":{\"id\":\"200\",\"value\":\"Red\",\"selected\":\"true\",\"customName\":\"Cherry\",\"fileURL\":\"//img.test/red.jpg\"}},"
                + "{\"data\":{\"id\":\"201\",\"value\":\"Blue\",\"selected\":\"false\"}}]}]", p.SkuColorAttr);
            // The skuConfig key 100:200 becomes attrValueIds, and the config's valid flag becomes
            // isValid, as in the SkuValuesModel constructor.
            Assert.Equal("[{\"attrValueIds\":\"100:200\",\"price\":\"9.50\",\"inventory\":\"30\",\"isValid\":true}]", p.SkuValues);
            // Even when handled, the import flags the product as an error with a message that
            // mentions SKU.
            Assert.True(p.IsError);
            Assert.Contains("SKU", p.ErrorMessage);
        }

        [Fact]
        public void Imports2016NonGoodsPageWithCategoryAttributesFromTheSite()
        {
            var args = Import(ShopProductParserTests.Page("edit-2016.html"));
            Assert.True(args.Handled, args.Data["result"] as string);
            var p = (ProductDetail)args.Data["result"];

            Assert.Equal("1500456", p.ServerId);
            Assert.Equal("Reading Lamp", p.Name);
            Assert.Equal("old", p.EditorSelector);
            Assert.Equal("[]", p.PCAttr);
            Assert.Contains("\"value\":\"型号\"", p.PAttr);
            Assert.Contains("\"value\":\"Material\"", p.PAttr);
            Assert.Equal("FOB-2", p.Model);

            Assert.Equal("normal", p.MarketType);
            Assert.Null(p.OrderUnit);
            Assert.Equal("fob", p.PriceSetting);
            Assert.Equal("USD", p.MoneyType);
            Assert.Equal("2.5", p.PriceRangeMax);
            Assert.Equal("Pieces", p.MinOrderUnit);
            // The six pay-method fields are positional slots; those not set on the page stay null.
            Assert.Equal(new[] { "L/C", null, null, "T/T", null, "MoneyGram" },
                new[] { p.PayMethod1, p.PayMethod2, p.PayMethod3, p.PayMethod4, p.PayMethod5, p.PayMethod6 });
            Assert.Equal("PayPal", p.PayMethodOtherDesc);
            // The C# literal holds one real backslash, so the expected value is 5\8 inch pipes.
            Assert.Equal("5\\8 inch pipes", p.SupplyOther);
            Assert.Equal("Box & bag", p.PackagingDesc);
            Assert.Equal("orderSample", p.Sam);
            Assert.Equal("Pieces", p.SamUnit);
            Assert.Equal("3", p.SamPrice);

            Assert.Contains("\"id\":\"301\"", p.SkuColorAttr);
            // The skuConfig entry {"300:301": {"price": "2.00", "valid": true}} gives attrValueIds
            // 300:301, price 2.00 and isValid true; no inventory appears, since the config has
            // none.
            Assert.Equal("[{\"attrValueIds\":\"300:301\",\"price\":\"2.00\",\"isValid\":true}]", p.SkuValues);
            Assert.True(p.IsError);
        }

        [Fact]
        public void Imports2016PageWithoutSkuConfig()
        {
            // The text removed must match the page file exactly. The next assertion proves the
            // Replace hit, so the test really runs on a page without skuConfig.
            var page = ShopProductParserTests.Page("edit-2016.html").Replace(", \"skuConfig\": {\"300:301\": {\"price\": \"2.00\", \"valid\": true}}", "");
            Assert.DoesNotContain("skuConfig", page);
            var args = Import(page);
            Assert.True(args.Handled, args.Data["result"] as string);
            // Without skuConfig, SkuValues is an empty JSON array, not null.
            Assert.Equal("[]", ((ProductDetail)args.Data["result"]).SkuValues);
        }

        [Fact]
        public void PagesThatAreNotEditPagesGiveTheirMessage()
        {
            // Each pair is a page and the message expected in result. None of these pages is
            // handled, and the empty page gets the generic read error.
            foreach (var page in new[]
            {
                new[] { "<p>该产品不存在</p>", "该产品不存在!" },
                new[] { "<p>为了保障展示的有效性，顶级展位产品不允许编辑或删除</p>", "顶级展位产品不允许编辑" },
                new[] { "<p>修改产品</p>", "无法下载产品信息，可能在审核中!" },
                new[] { "", "产品页面读取有误。" }
            })
            {
                var args = Import(page[0]);
                Assert.False(args.Handled);
                Assert.Equal(page[1], args.Data["result"]);
            }
        }

        [Fact]
        public void CategoryAttributesAreMergedAndModelNumberRenamed()
        {
            var args = CategoryAttributes("100001");
            Assert.True(args.Handled);
            // For category 100001 the model number attribute comes back labelled 型号 with node
            // FOB-2, next to Material with no nodes.
            Assert.Equal("[{\"data\":{\"id\":\"1\",\"value\":\"型号\"},\"nodes\":[{\"data\":{\"id\":\"9\",\"value\":\"FOB-2\"}}]},"
                + "{\"data\":{\"id\":\"3\",\"value\":\"Material\"},\"nodes\":[]}]", args.Data["json"]);
        }

        [Fact]
        public void CategoryAttributeFailuresGiveTheError()
        {
            var unknown = CategoryAttributes("424242");
            Assert.False(unknown.Handled);
            // An unknown id and an empty id give different messages, both in the error entry, not
            // in result.
            Assert.Equal("无法读取产品属性", unknown.Data["error"]);
            Assert.Equal("无法读取产品属性,类目编号不能为空。", CategoryAttributes("").Data["error"]);
        }

        [Fact]
        public void RepairMenuItemIsAddedToTheDiagnoseButton()
        {
            var menu = _app.App.MainToolStrip.Items.OfType<ToolStripDropDownButton>().Single(b => b.Text == "诊断");
            // The item must match both its Text and its Name.
            Assert.Contains(menu.DropDownItems.OfType<ToolStripMenuItem>(), i => i.Text == "检查并修复产品型号异常" && i.Name == "cm_batch_CheckAndFixModel");
        }

        [Fact]
        public void RepairStatementRunsWithGetModelThroughMainDbBll()
        {
            var bll = new MainDbBll();
            // One row uses an English model label with ids; the other is already labelled 型号 and
            // has no ids.
            var english = "[{\"data\":{\"id\":\"1\",\"value\":\"Model Number\"},\"nodes\":[{\"data\":{\"id\":\"7\",\"value\":\"GH-30\"}}]}]";
            var labelled = "[{\"data\":{\"value\":\"型号\"},\"nodes\":[{\"data\":{\"value\":\"YM-6\"}}]}]";
            // The insert and last_insert_rowid() run in one command, so ExecuteScalar returns the
            // new row's LocalId.
            var insert = "insert into T_NewProductDetail (Name, PAttr) values ('fix', @a); select last_insert_rowid();";
            var englishId = bll.ExecuteScalar(insert, new[] { new SQLiteParameter("@a", english) });
            var labelledId = bll.ExecuteScalar(insert, new[] { new SQLiteParameter("@a", labelled) });

            // WinFixer's statement, read from its source (its WPF window doesn't run under Mono).
            var sql = Regex.Match(ShopProductParserTests.Page("WinFixer.xaml.cs"), "var sql = \"(.*)\";").Groups[1].Value;
            bll.ExecuteSql(sql, new SQLiteParameter[0]);

            var rows = bll.Query("select LocalId, PAttr, PSummary from T_NewProductDetail", new SQLiteParameter[0]).Rows.Cast<DataRow>();
            var fixedRow = rows.Single(r => r["LocalId"].Equals(englishId));
            // The English row is relabelled to 型号 with its id and node kept, and PSummary takes
            // the model GH-30.
            Assert.Equal("[{\"data\":{\"id\":\"1\",\"value\":\"型号\"},\"nodes\":[{\"data\":{\"id\":\"7\",\"value\":\"GH-30\"}}]}]", fixedRow["PAttr"]);
            Assert.Equal("GH-30", fixedRow["PSummary"]);
            var keptRow = rows.Single(r => r["LocalId"].Equals(labelledId));
            // The labelled row keeps its PAttr, yet the statement still fills its PSummary with
            // YM-6.
            Assert.Equal(labelled, keptRow["PAttr"]);
            Assert.Equal("YM-6", keptRow["PSummary"]);
        }

        [Fact]
        public void UnLoadRemovesBothHandlers()
        {
            var plugin = _app.App.Plugins.Single(p => p.AssemblyName == "AdvProductParser.plg");
            plugin.UnLoad();
            try
            {
                var import = Import(ShopProductParserTests.Page("edit-2016.html"));
                Assert.False(import.Handled);
                // With both handlers gone, Data holds only the inputs that were published.
                Assert.False(import.Data.ContainsKey("result"));
                var category = CategoryAttributes("100001");
                Assert.False(category.Handled);
                Assert.False(category.Data.ContainsKey("json") || category.Data.ContainsKey("error"));
            }
            finally
            {
                // The finally block loads the plug-in again, so later tests in the collection
                // still find both handlers.
                plugin.Load(_app.App);
            }
        }
    }
}
