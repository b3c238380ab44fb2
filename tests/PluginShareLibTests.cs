/*
 * Covers two parts of the plug-in library: the 2017 shop-product page parser, run on a saved page,
 * and MainDbBll running SQL on the per-user SQLite database. The database tests share the
 * collection's AppFixture, which starts the host for a fresh user, so they see a new database and
 * one that exists under that user's folder.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using PluginShareLib.AliPage;
using PluginShareLib.AliPage.Parser;
using PluginShareLib.Data;
using Xunit;

namespace DraraLin.Tests
{
    public class ShopProductParserTests
    {
        /// <summary>
        /// Sample pages are copied under Data in the test output folder.
        /// </summary>
        internal static string Page(string name)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name));
        }

        [Fact]
        public void Parses2017ShopProductPage()
        {
            var html = Page("shop-product-2017.html");
            // ValidatePage must accept the page before a parser is built for it.
            Assert.True(NormalShopProduct2017Parser.ValidatePage(html));
            var parser = new NormalShopProduct2017Parser(html);
            Assert.NotNull(parser.Document.DocumentNode.SelectSingleNode("//h1"));

            // Parse returns a base type; the fields checked below belong to AliShopProduct.
            var p = (AliShopProduct)parser.Parse();
            Assert.Equal("LED Desk Lamp & USB Charger", p.Name);
            Assert.Equal("https://lamps.en.alibaba.com/product/60001-LED_Desk_Lamp.html", p.Url);
            Assert.Equal("led desk lamp", p.Keyword1);
            Assert.Equal("reading lamp", p.Keyword2);
            Assert.Equal("table light", p.Keyword3);
            Assert.Equal("DL-2017", p.Model);
            Assert.Equal("Ningbo Bright Lamps Co., Ltd.", p.Saler);
            // Description keeps the inner HTML rather than plain text.
            Assert.Equal("<p>Warm light, <b>3 levels</b>.</p>", p.Description);
            // The ShopProductPage front end must reach the same result as the parser used
            // directly.
            Assert.Equal(p.Keyword3, ShopProductPage.Parse(html).Keyword3);
        }

        [Fact]
        public void OtherPagesAreRefused()
        {
            // A page with only the older detail-title heading must fail validation, and the front
            // end must then throw.
            var html = "<html><body><h1 class=\"detail-title\">Old layout</h1></body></html>";
            Assert.False(NormalShopProduct2017Parser.ValidatePage(html));
            Assert.Throws<Exception>(() => ShopProductPage.Parse(html));
        }
    }

    /// <summary>
    /// Sharing the App collection means AppFixture is built before these tests run, and xUnit runs
    /// them one after another rather than in parallel.
    /// </summary>
    [Collection("App")]
    public class MainDbBllTests
    {
        private readonly AppFixture _app;

        public MainDbBllTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void FreshDatabaseHasSchemaAndCountsChangedRows()
        {
            var bll = new MainDbBll();
            var tables = bll.Query("select name from sqlite_master where type='table'", new SQLiteParameter[0])
                .Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToList();
            Assert.Contains("T_NewProductDetail", tables);
            Assert.Contains("T_Company", tables);
            Assert.Contains("T_Keyword", tables);

            // A unique name keeps the row counts below from picking up rows written by other
            // tests.
            var name = "品名 " + Guid.NewGuid();
            Assert.Equal(1, bll.ExecuteSql("insert into T_NewProductDetail (Name, PAttr) values (@n, @a)",
                new[] { new SQLiteParameter("@n", name), new SQLiteParameter("@a", "[]") }));
            // Name is not unique, so a second insert with the same name also succeeds, and the
            // update then counts 2 rows.
            Assert.Equal(1, bll.ExecuteSql("insert into T_NewProductDetail (Name, PAttr) values (@n, @a)",
                new[] { new SQLiteParameter("@n", name), new SQLiteParameter("@a", "[]") }));
            Assert.Equal(2, bll.ExecuteSql("update T_NewProductDetail set PSummary=@s where Name=@n",
                new[] { new SQLiteParameter("@s", "summary"), new SQLiteParameter("@n", name) }));
            // An update matching nothing returns 0, not an error.
            Assert.Equal(0, bll.ExecuteSql("update T_NewProductDetail set PSummary=@s where Name=@n",
                new[] { new SQLiteParameter("@s", "x"), new SQLiteParameter("@n", "none") }));
        }

        [Fact]
        public void DatabaseIsEncryptedAndNeedsThePassword()
        {
            // Writing a row first makes sure the database file exists and holds data.
            new MainDbBll().ExecuteSql("insert into T_Keyword (Keyword) values (@k)", new[] { new SQLiteParameter("@k", Guid.NewGuid().ToString()) });
            var file = Path.Combine(_app.UserFolder, "pdatav6.db");
            var header = new byte[16];
            using (var stream = File.OpenRead(file))
                stream.Read(header, 0, 16);
            // A plain SQLite file begins with this 16-byte header, so a different header shows the
            // file is encrypted.
            Assert.NotEqual("SQLite format 3\0", Encoding.ASCII.GetString(header));

            using (var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", file)))
            using (var cmd = new SQLiteCommand("select count(*) from T_Keyword", connection))
            {
                // Opening without a password succeeds; only reading a table fails.
                connection.Open();
                Assert.Throws<SQLiteException>(() => cmd.ExecuteScalar());
            }
        }
    }
}
