/*
 * Tests the rank search plug-in inside the shared host. They cover how it swaps the host's 添加
 * button and restores it on UnLoad, and its answer to the shop-product parser event, given only
 * for pages it recognises. They also check its company and keyword stores against the main
 * database. The plug-in's own types are reached by reflection from its loaded assembly, through
 * Create and GetMethod, so the tests need no compile-time reference to it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraraLin.Infrastructure.Common;
using DraraLin.Plugin;
using PluginShareLib.AliPage;
using PluginShareLib.AliPage.Parser;
using PluginShareLib.Data;
using Xunit;

namespace DraraLin.Tests
{
    [Collection("App")]
    public class AdvRankSearcherTests
    {
        private readonly AppFixture _app;

        public AdvRankSearcherTests(AppFixture app)
        {
            _app = app;
        }

        private IPlugin Plugin => _app.App.Plugins.Single(p => p.AssemblyName == "AdvRankSearcher.plg");

        // The rank tab's panel: the host's six controls, and the plug-in's button while it is loaded.
        private Control.ControlCollection RankPanel =>
            _app.App.MainTabControl.TabPages.Cast<TabPage>().Single(t => t.Text == "排名查询").Controls[0].Controls;

        private object Create(string type, params object[] args)
        {
            // Passing true makes GetType throw when the named type is missing, and CreateInstance
            // picks the constructor that fits args.
            return Activator.CreateInstance(Plugin.GetType().Assembly.GetType("AdvRankSearcher." + type, true), args);
        }

        [Fact]
        public void LoadSwapsTheAddButtonAndUnLoadRestoresIt()
        {
            // The form is shown first so that the panel is laid out before locations are compared.
            _app.Form.Show();
            var buttons = RankPanel.OfType<Button>().Where(b => b.Text == "添加").ToList();
            // Exactly two: the host's button and the plug-in's, named btnAdd.
            Assert.Equal(2, buttons.Count);
            var old = buttons.Single(b => b.Name != "btnAdd");
            var added = buttons.Single(b => b.Name == "btnAdd");
            Assert.False(old.Visible);
            Assert.True(added.Visible);
            Assert.Equal(old.Location, added.Location);
            Assert.Equal(old.Size, added.Size);

            Plugin.UnLoad();
            try
            {
                Assert.True(old.Visible);
                Assert.Equal(6, RankPanel.Count);
                Assert.False(_app.Form.Publish(ProxyEventNames.Prev_GetAliShopProductParser, "pagecode", ShopProductParserTests.Page("shop-product-2017.html")).Handled);
            }
            finally
            {
                Plugin.Load(_app.App);
            }
            // Loading again adds back exactly one control: the plug-in's button.
            Assert.Equal(7, RankPanel.Count);
        }

        [Fact]
        public void ShopProductParserEventAnswers2017PagesOnly()
        {
            var args = _app.Form.Publish(ProxyEventNames.Prev_GetAliShopProductParser, "pagecode", ShopProductParserTests.Page("shop-product-2017.html"));
            Assert.True(args.Handled);
            // The result is a parser object, not parsed data; calling Parse yields the product.
            var parser = Assert.IsType<NormalShopProduct2017Parser>(args.Data["result"]);
            Assert.Equal("DL-2017", ((AliShopProduct)parser.Parse()).Model);

            var other = _app.Form.Publish(ProxyEventNames.Prev_GetAliShopProductParser, "pagecode", "<html><body>no product</body></html>");
            Assert.False(other.Handled);
            Assert.False(other.Data.ContainsKey("result"));
        }

        [Fact]
        public void CompanyAndKeywordsAreStoredInTheMainDatabase()
        {
            var name = "宁波明灯有限公司 " + Guid.NewGuid();
            // The null second slot is the out argument; after Invoke it holds the stored company.
            // The -1L is the id value before insertion.
            var insert = new object[] { Create("Model.Company", -1L, name, "http://lamps.en.alibaba.com"), null };
            var companyBll = Create("Data.CompanyBll");
            var id = (long)companyBll.GetType().GetMethod("Insert").Invoke(companyBll, insert);
            Assert.True(id > 0);
            var stored = insert[1];
            Assert.Equal(id, stored.GetType().GetProperty("Id").GetValue(stored));
            var db = new MainDbBll();
            Assert.Equal(name, db.ExecuteScalar("select Name from T_Company where Id=@id", new[] { new SQLiteParameter("@id", id) }));

            var word = Guid.NewGuid().ToString("N");
            var keywordBll = Create("Data.KeywordBll");
            var insertKeywords = keywordBll.GetType().GetMethod("Insert");
            // The empty string is skipped, so two rows are stored. The second call stores only -c,
            // since -a and -b are already there.
            Assert.Equal(2, insertKeywords.Invoke(keywordBll, new object[] { new List<string> { word + "-a", "", word + "-b" } }));
            Assert.Equal(1, insertKeywords.Invoke(keywordBll, new object[] { new List<string> { word + "-b", word + "-c", word + "-a" } }));
            // The Guid prefix keeps this count to the three words stored by this run.
            Assert.Equal(3L, db.ExecuteScalar("select count(*) from T_Keyword where Keyword like @w", new[] { new SQLiteParameter("@w", word + "%") }));
        }
    }
}
