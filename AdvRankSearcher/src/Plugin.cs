/*
 * Plugs an enhanced rank-query feature into the host application. The constructor arranges for
 * PluginShareLib to be loaded from the host's plugins folder. Load records the host context and
 * version, replaces the host's add button on the rank-query tab with its own, and registers a
 * handler that supplies a parser for Alibaba shop product pages. Clicking the new button opens the
 * add-company dialog modally over the main form; when the dialog reports success, the tab's
 * refresh buttons are clicked. UnLoad undoes the button swap and the handler registration, using
 * the controls kept in fields by the hook step.
 */
using AdvRankSearcher.ViewModel;
using DraraLin.Infrastructure;
using DraraLin.Plugin;
using AppContext = DraraLin.Plugin.AppContext;
using DraraLin.Plugin.Model;
using PluginShareLib.AliPage.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Interop;
using System.IO;
using DraraLin.Infrastructure.Common;

namespace AdvRankSearcher
{
    public class Plugin : IPlugin
    {
        #region IPlugin 成员

        public string PluginName => "排名查询插件";

        public string PluginDetail => "增强原排名查询功能";

        public AppContext App { get; private set; }

        public Version Version { get; private set; }

        public string PluginPath { get; set; }

        public bool IsLoaded { get; private set; }

        //获取当前程序集名称 用于插件重载
        public string AssemblyName { get; private set; }
        /// <summary>
        /// Folder under the host startup path where this plugin file is expected; Load builds
        /// PluginPath from it.
        /// </summary>
        internal const string PluginBaseDir = "Plugins";

        public Plugin()
        {
            // Only requests whose name starts with PluginShareLib are served, by loading
            // PluginShareLib.plg from the host's plugins folder. Returning null for other names
            // leaves them to the runtime's other resolution. A load error is logged and also
            // yields null.
            AppDomain.CurrentDomain.AssemblyResolve += (o, e) =>
            {
                try
                {
                    if (e.Name.StartsWith("PluginShareLib"))
                        return AssemblyHelper.Load(Path.Combine(DraraLin.Plugin.AppContext.Default.StartupPath, "plugins", "PluginShareLib.plg"));
                }
                catch (Exception ex)
                {
                    LogWriter.WriteTextToLogFile("AdvRankSearch加载依赖库失败",ex);
                    return null;
                }
                return null;
            };
            
        }
        #endregion

        public void Load(AppContext context)
        {
            try
            {
                App = context;

                AssemblyName = "AdvRankSearcher.plg";
                PluginPath = Path.Combine(context.StartupPath, PluginBaseDir,AssemblyName);
                var ver = typeof(Plugin).Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true)[0] as AssemblyFileVersionAttribute;
                Version = Version.Parse(ver?.Version?? "0.0.0.0");
                //挂按钮事件
                HookCompanyButton();
                //挂网页解析器
                App.EventProxyer?.Register(ProxyEventNames.Prev_GetAliShopProductParser,
                    new EventProxyHandler(GetAliShopProductParser));
                IsLoaded = true; //标记为已加载
            }
            catch (Exception ex)
            {
                LogWriter.WriteTextToLogFile("AdvRankSearcher", ex);
            }
        }
        /// <summary>
        /// 获取阿里店铺产品解析对象
        /// </summary>
        /// <param name="args">真实类型:ProxyActionEventArgs</param>
        private void GetAliShopProductParser(EventProxyArgs args)
        {
            // The proxy passes the concrete argument type behind the base type; the cast fails if
            // another type arrives.
            var actionArgs = (ProxyActionEventArgs)args;
            var data = actionArgs.Data;
            // A null pagecode is treated as an empty string. Only pages the 2017 shop product
            // parser accepts are handled: a parser is stored in data["result"] and Handled is set.
            // For other pages both are left untouched.
            string pagecode = (string)data["pagecode"]??"";
            if (NormalShopProduct2017Parser.ValidatePage(pagecode))
            {
                data["result"] = new NormalShopProduct2017Parser(pagecode);
                actionArgs.Handled = true;
            }
        }

        /// <summary>
        /// _oldbutton is the host's hidden add button and btnadd is its replacement. Both, with
        /// _tabPaim, are set by HookCompanyButton and read by RefreshList and UnLoad.
        /// </summary>
        private Button _oldbutton,btnadd;
        private TabPage _tabPaim;
        private void HookCompanyButton()
        {
            _tabPaim = GetTabPage("排名查询");
            if(_tabPaim == null)
            {
                // Without the tab no button is replaced, but Load still registers the parser
                // handler and marks the plugin loaded.
                LogWriter.WriteTextToLogFile("插件钩子挂载失败，排名查询控件未找到。",(string)null);
                return;
            }
            List<Control> tempList = new List<Control>();
            FindControlLoop(_tabPaim, "添加", tempList);
            // Several controls may carry the text 添加; the one whose parent has exactly six child
            // controls is taken. If none matches, or the match is not a Button, nothing is
            // replaced.
            _oldbutton = tempList.FirstOrDefault(c => c.Parent.Controls.Count == 6) as Button;
            if(_oldbutton!=null)
            {
                // The original stays in its parent, hidden, so UnLoad can show it again. The new
                // button copies its location and size and is anchored top-right so it occupies the
                // same spot.
                _oldbutton.Visible = false;
                // Layout is suspended so the parent lays out once, at ResumeLayout, after the new
                // button is fully set up.
                _oldbutton.Parent.SuspendLayout();
                btnadd = new Button();
                _oldbutton.Parent.Controls.Add(btnadd);
                btnadd.Anchor=AnchorStyles.Top| AnchorStyles.Right;
                btnadd.Location=_oldbutton.Location;
                btnadd.Name = "btnAdd";
                btnadd.Size=_oldbutton.Size;
                btnadd.TabIndex = 8;
                btnadd.Text = "添加";
                btnadd.UseVisualStyleBackColor = true;
                btnadd.Click += Btnadd_Click;
                _oldbutton.Parent.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Returns the first tab whose text matches exactly, or null.
        /// </summary>
        private TabPage GetTabPage(string text)
        {
            foreach (TabPage tabPage in App.MainTabControl.TabPages)
            {
                if (tabPage.Text == text)
                    return tabPage;
            }
            return null;
        }

        private void Btnadd_Click(object sender, EventArgs e)
        {
            AddCompanyView addwnd = new AddCompanyView();
            // The WPF dialog gets the WinForms main form as owner through its window handle, so
            // CenterOwner centres it on that form and ShowDialog keeps it modal over it.
            WindowInteropHelper wih = new WindowInteropHelper(addwnd);
            wih.Owner = App.MainForm.Handle;
            addwnd.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // ShowDialog returns true only when the dialog sets DialogResult to true, which AddVm
            // does after a company has been added.
            if(addwnd.ShowDialog()==true)
            {
                RefreshList();
            }

        }
        /// <summary>
        /// 添加企业成功后，刷新列表
        /// </summary>
        private void RefreshList()
        {
            try
            {
                List<Control> list = new List<Control>();
                FindControlLoop(_tabPaim, "刷新", list);
                // Clicks every control labelled 刷新 whose exact type is Button; subclasses of
                // Button and other control types are skipped. Any failure is logged instead of
                // reaching the click handler's caller.
                foreach (Button rb in list.Where(b => b.GetType() == typeof(Button)).Cast<Button>())
                {
                    rb.PerformClick();
                }
            }
            catch(Exception ex)
            {
                LogWriter.WriteTextToLogFile("排名查询控件添加企业后刷新列表失败。",ex);
            }
        }
        /// <summary>
        /// Depth-first search that appends every control under parent whose Text equals targetname;
        /// a matching control's own children are not searched. A SplitContainer is entered through
        /// both panels, and any other control through its Controls collection.
        /// </summary>
        private void FindControlLoop(Control parent,string targetname, List<Control> list)
        {
            foreach (Control ctl in parent.Controls)
            {
                if (ctl.Text == targetname) list.Add(ctl);
                else if (ctl.GetType()==typeof(SplitContainer)){
                    var sc =(SplitContainer) ctl;
                    FindControlLoop(sc.Panel1,targetname, list);
                    FindControlLoop(sc.Panel2,targetname, list);
                }
                else
                    FindControlLoop(ctl, targetname,list);
            }
        }

        public void UnLoad()
        {
            try
            {
                // The button swap is reversed only if Load found the original: the replacement is
                // removed, unsubscribed and disposed, and the original is shown again.
                if(_oldbutton!=null)
                {
                    if(btnadd!=null)
                    {
                        _oldbutton.Parent.Controls.Remove(btnadd);
                        btnadd.Click-=Btnadd_Click;
                        btnadd.Dispose();
                        btnadd = null;
                    }
                    _oldbutton.Visible = true;
                }
                // The handler is unregistered with a new delegate for the same method. Errors
                // during unload are logged.
                App.EventProxyer?.UnRegister(ProxyEventNames.Prev_GetAliShopProductParser, new EventProxyHandler(GetAliShopProductParser));
            }
            catch (Exception ex)
            {
                LogWriter.WriteTextToLogFile(String.Format("卸载插件[{0}]出错。", PluginName),ex);
            }
        }
    }
}
