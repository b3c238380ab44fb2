// Example host: a stand-in for the real host program's main window. It has what the plug-ins
// hook into (the "诊断" drop-down, the "排名查询" tab) and a tab that publishes their events.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cylerex.Model.AliProduct;
using DraraLin.Infrastructure.Common;
using DraraLin.Infrastructure.Services;
using DraraLin.Plugin;
using DraraLin.Plugin.Model;
using Newtonsoft.Json;
using PluginShareLib.Data;
using AppContext = DraraLin.Plugin.AppContext;

namespace DraraLinHost
{
    /// <summary>
    /// The window serves two roles: Program.Start hands its MainToolStrip and MainTabControl to the
    /// AppContext for plug-ins to hook into, and its IBatchManager members answer with empty
    /// values, so a plug-in that asks for batches gets nothing to act on.
    /// </summary>
    public class MainForm : Form, IBatchManager
    {
        private readonly ListBox _companies = new ListBox { Location = new System.Drawing.Point(8, 32), Size = new System.Drawing.Size(360, 300) };
        private readonly ListBox _keywords = new ListBox { Location = new System.Drawing.Point(380, 32), Size = new System.Drawing.Size(260, 300) };
        /// <summary>
        /// Holds each event button's argument: a page file path for the two page buttons, or the
        /// category id itself for the attribute button.
        /// </summary>
        private readonly TextBox _input = new TextBox { Location = new System.Drawing.Point(8, 8), Width = 632 };
        /// <summary>
        /// Shows Describe's text for the last published event, or the exception message when the
        /// publish threw.
        /// </summary>
        private readonly TextBox _output = new TextBox { Location = new System.Drawing.Point(8, 72), Size = new System.Drawing.Size(632, 300), Multiline = true, ScrollBars = ScrollBars.Both, ReadOnly = true };

        public MainForm()
        {
            Text = "DraraLin 示例宿主";
            ClientSize = new System.Drawing.Size(680, 440);
            // The get-only properties are set only here, and before anything else, because AddTab
            // below adds pages to MainTabControl.
            MainToolStrip = new ToolStrip();
            // A plug-in adds its menu item to this drop-down, and the tests find the drop-down by
            // this exact text.
            MainToolStrip.Items.Add(new ToolStripDropDownButton("诊断"));
            MainTabControl = new TabControl { Dock = DockStyle.Fill };

            var refresh = new Button { Text = "刷新", Location = new System.Drawing.Point(480, 340), Size = new System.Drawing.Size(75, 25), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            refresh.Click += (s, e) => RefreshLists();
            // A fixed size, not docked: Mono lays out docked panels only when shown, which would move
            // what a plug-in adds before then away from the host's own controls.
            var rank = new Panel { Size = new System.Drawing.Size(660, 380) };
            // These are the six controls the tests count on the rank tab. The host's 添加 button has
            // no handler; a loaded plug-in hides it and puts its own button at the same location
            // and size.
            rank.Controls.AddRange(new Control[]
            {
                new Label { Text = "企业", Location = new System.Drawing.Point(8, 10) }, _companies,
                new Label { Text = "关键词", Location = new System.Drawing.Point(380, 10) }, _keywords,
                new Button { Text = "添加", Location = new System.Drawing.Point(565, 340), Size = new System.Drawing.Size(75, 25), Anchor = AnchorStyles.Top | AnchorStyles.Right }, refresh
            });
            AddTab("排名查询", rank);

            var events = new Panel { Dock = DockStyle.Fill };
            // Each button publishes one event and shows what came back. The two page buttons read
            // the file named in _input, while the category button passes the typed text as is.
            events.Controls.AddRange(new Control[]
            {
                _input, _output,
                EventButton("导入产品(页面文件)", 8, () => Publish("Import_AliOnlineProduct", "html", File.ReadAllText(_input.Text), "product", new ProductDetail())),
                EventButton("类目属性(类目编号)", 216, () => Publish("Get_AliCategroyAttribute", "id", _input.Text)),
                EventButton("店铺产品(页面文件)", 424, () => Publish(ProxyEventNames.Prev_GetAliShopProductParser, "pagecode", File.ReadAllText(_input.Text)))
            });
            AddTab("插件事件", events);

            // The tab control is added first so that the toolstrip, added after it and docked at
            // the top by default, takes its strip before the Fill-docked tab control takes the
            // rest.
            Controls.Add(MainTabControl);
            Controls.Add(MainToolStrip);
        }

        public ToolStrip MainToolStrip { get; }
        public TabControl MainTabControl { get; }

        private void AddTab(string text, Control content)
        {
            var page = new TabPage(text);
            page.Controls.Add(content);
            MainTabControl.TabPages.Add(page);
        }

        /// <summary>
        /// The click handler catches every exception, so a missing file or a throwing handler shows
        /// up in _output instead of escaping the click.
        /// </summary>
        private Button EventButton(string text, int x, Func<ProxyActionEventArgs> publish)
        {
            var button = new Button { Text = text, Location = new System.Drawing.Point(x, 38), Size = new System.Drawing.Size(200, 25) };
            button.Click += (s, e) =>
            {
                try
                {
                    _output.Text = Describe(publish());
                }
                catch (Exception ex)
                {
                    _output.Text = "出错：" + ex.Message;
                }
            };
            return button;
        }

        /// <summary>
        /// Publishes an event with the given Data entries (name, value, name, value ...).
        /// </summary>
        public ProxyActionEventArgs Publish(string name, params object[] data)
        {
            var args = new ProxyActionEventArgs(this);
            // Data entries come in pairs: each even index is cast to string as the key and the
            // next item is its value. For example, ("Get_AliCategroyAttribute", "id", "100001")
            // sets Data["id"] to "100001". An odd count throws at data[i + 1], a repeated key
            // keeps the last value, and a non-string key throws InvalidCastException.
            for (int i = 0; i < data.Length; i += 2)
                args.Data[(string)data[i]] = data[i + 1];
            AppContext.Default.EventProxyer.Publish(name, args);
            // The arguments are returned after Publish, so callers can read Handled and whatever
            // the handlers wrote into Data.
            return args;
        }

        private static string Describe(ProxyActionEventArgs args)
        {
            var lines = new List<string> { "Handled: " + args.Handled };
            // Only the result, json and error entries are shown; the inputs, such as html or
            // product, are skipped.
            foreach (var entry in args.Data.Where(d => d.Key == "result" || d.Key == "json" || d.Key == "error"))
            {
                var parser = entry.Value as IAliShopProductParser;
                // A string is shown as it is. A parser result is run through Parse and its output
                // serialized, with the parser's type name added in brackets. Any other value is
                // serialized indented.
                var value = entry.Value is string ? (string)entry.Value
                    : JsonConvert.SerializeObject(parser != null ? parser.Parse() : entry.Value, Formatting.Indented);
                lines.Add(entry.Key + (parser != null ? " (" + parser.GetType().Name + ")" : "") + ": " + value);
            }
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Shows the rank search's companies and keywords from the main database.
        /// </summary>
        public void RefreshLists()
        {
            var bll = new MainDbBll();
            // Each company row is one text column, its Name and Url joined by two spaces, so Fill
            // can show column 0 alone.
            Fill(_companies, bll.Query("select Name || '  ' || Url from T_Company order by Id", new SQLiteParameter[0]));
            Fill(_keywords, bll.Query("select Keyword from T_Keyword order by Id", new SQLiteParameter[0]));
        }

        private static void Fill(ListBox list, DataTable table)
        {
            list.Items.Clear();
            // Only the first column of each row is listed.
            foreach (DataRow row in table.Rows)
                list.Items.Add(row[0]);
        }

        #region IBatchManager: the stand-in host has no product batches

        public GroupTypes GroupType => GroupTypes.Unknow;
        public void ReloadBatchTree(string groupName) { }
        public void ReLoadBatchTree() { }
        public List<string> GetSelectionIdList() => new List<string>();
        public long GetSelectedGroupId() => 0;
        /// <summary>
        /// A null connection string and a selected group id of 0 tell a plug-in there is no batch
        /// database or group to use.
        /// </summary>
        public string GetConnectionString() => null;
        public void ReloadData() { }

        #endregion
    }
}
