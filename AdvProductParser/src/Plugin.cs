/*
 * Plugs Alibaba product parsing into the host application. The constructor installs an assembly
 * resolver for the shared library. Load records the host context and version, registers two event
 * handlers and an SQLite function, and adds a menu item. The import handler checks the downloaded
 * page HTML, picks a parser by a marker in the page, and copies the result into the caller's
 * product object. UnLoad removes the two event handlers, and it relies on App, which only Load
 * sets.
 */
using AdvProductParser.Parser;
using DraraLin.Infrastructure;
using DraraLin.Infrastructure.Common;
using DraraLin.Plugin;
using AppContext = DraraLin.Plugin.AppContext;
using DraraLin.Plugin.Model;
using Cylerex.Model.AliProduct;
using PluginShareLib.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AdvProductParser
{
    public class Plugin : IPlugin
    {
        internal const string PluginBaseDir = "Plugins";

        public string PluginName => "阿里产品解析";

        public string PluginDetail => "解析下载阿里巴巴后台产品。";

        public Version Version { get; private set; }

        public string AssemblyName { get; private set; }

        public string PluginPath { get; set; }

        public AppContext App { get; private set; }

        public bool IsLoaded { get; set; }

        public Plugin()
        {
            // Attached in the constructor so it is in place before Load touches PluginShareLib
            // types; any other assembly name gets null, which leaves resolution to other handlers
            // or the runtime.
            AppDomain.CurrentDomain.AssemblyResolve += (o, e) =>
            {
                if (e.Name.StartsWith("PluginShareLib"))
                {
                    try
                    {
                        // A load failure is logged and null is returned, so the runtime reports
                        // the assembly as unresolved.
                        return AssemblyHelper.Load(Path.Combine(AppContext.Default.StartupPath, "plugins", "PluginShareLib.plg"));
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteTextToLogFile("AdvProductParser加载依赖库失败",ex);
                        return null;
                    }
                }
                else
                    return null;
            };
        }


        public void Load(AppContext context)
        {
            try
            {
                App = context;
                AssemblyName = "AdvProductParser.plg";
                PluginPath = Path.Combine(context.StartupPath, PluginBaseDir, AssemblyName);
                // If the attribute is absent, indexing [0] throws and the catch below logs it,
                // leaving IsLoaded false.
                var fileVersion = typeof(Plugin).Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true)[0] as AssemblyFileVersionAttribute;
                Version = Version.Parse(fileVersion?.Version ?? "0.0.0.0");
                // These event names are what the host raises; UnLoad must pass the same strings to
                // remove the handlers.
                context.EventProxyer.Register("Import_AliOnlineProduct", ImportAliOnlineProductHandler);
                context.EventProxyer.Register("Get_AliCategroyAttribute", GetAliCategoryAttributeHandler);
                System.Data.SQLite.SQLiteFunction.RegisterFunction(typeof(Util.GetModelFunction));
                HookBatchMenu();
                // Set last, so it is true only when every step above succeeded.
                IsLoaded = true;
            }
            catch (Exception ex)
            {
                // The failure is only logged; registrations made before the failing step stay in
                // place.
                LogWriter.WriteTextToLogFile("AdvProductParser",ex);
            }
        }

        /// <summary>
        /// 获取类目属性
        /// </summary>
        /// <param name="args"></param>
        private void GetAliCategoryAttributeHandler(EventProxyArgs args)
        {
            // Expects Data["id"]; success writes Data["json"] and sets Handled, and failure writes
            // Data["error"] and leaves Handled as it was.
            var arg = (ProxyActionEventArgs)args;
            var id = (string)arg.Data["id"];
            try
            {
                string attrjson = AdvProductParser.Util.ItemAttrHelper.GetCatString(id,App.GetSession());
                arg.Data["json"] = AdvProductParser.Util.ItemAttrHelper.FixPattr(attrjson);
                arg.Handled = true;
            }
            catch (Exception ex)
            {
                arg.Data["error"] = ex.Message;
            }
        }

        /// <summary>
        /// Searches the main toolstrip for a dropdown button of exactly this type with the text
        /// "诊断", adds one item to it and stops at the first match.
        /// </summary>
        private void HookBatchMenu()
        {
            foreach (object item in App.MainToolStrip.Items)
            {
                if (item.GetType() == typeof(ToolStripDropDownButton))
                {
                    var menu = item as ToolStripDropDownButton;
                    if (menu == null)
                        return;
                    if (menu.Text=="诊断")
                    {
                        var checkModelItem = new ToolStripMenuItem("检查并修复产品型号异常");
                        checkModelItem.Size = new System.Drawing.Size(189, 26);
                        checkModelItem.Name = "cm_batch_CheckAndFixModel";
                        checkModelItem.Click += (s, e) =>
                        {
                            // The WPF dialog is owned by the WinForms main form through
                            // WindowInteropHelper; ShowDialog returns a nullable bool, and only
                            // true reloads the batch data.
                            var win = new AdvProductParser.ModelFixer.WinFixer();
                                var interopHelper = new System.Windows.Interop.WindowInteropHelper(win);
                                interopHelper.Owner = AppContext.Default.MainForm.Handle;
                                if(win.ShowDialog()==true)
                                {
                                    ((IBatchManager)AppContext.Default.MainForm).ReloadData();
                                }
                        };
                        menu.DropDownItems.Add(checkModelItem);
                        return;
                    }
                   
                }
            }
            // Reached only when no matching dropdown was found.
            LogWriter.WriteTextToLogFile("添加检查并修复产品型号按钮失败", (string)null);
        }

        /// <summary>
        /// Reads Data["html"] and Data["product"]. On success Data["result"] is the filled product
        /// object; on error it is the message string and Handled is false.
        /// </summary>
        private void ImportAliOnlineProductHandler(EventProxyArgs args)
        {
            var arg = (ProxyActionEventArgs)args;
            var data = arg.Data;
            var html = (string)data["html"];
            try
            {
                var product = data["product"];
                if (string.IsNullOrEmpty(html))
                    throw new Exception("产品页面读取有误。");
                // A page counts as editable only when both of these labels appear; otherwise the
                // known notices choose the error text.
                if (!(html.Contains("修改产品") && html.Contains("重选类目")))
                {
                    if (html.Contains("该产品不存在"))
                        throw new Exception("该产品不存在!");
                    else if (html.Contains("为了保障展示的有效性，顶级展位产品不允许编辑或删除"))
                        throw new Exception("顶级展位产品不允许编辑");
                    else
                        throw new Exception("无法下载产品信息，可能在审核中!");
                }
                // The HTML-escaped "productDetail" key selects the 2017 parser; pages without it
                // go to the 2016 parser.
                if (html.Contains("&quot;productDetail"))
                {
                    var parser = new AliProductParser2017(html,App.GetSession());
                    var detail = parser.Parse();
                    // Copies the parsed detail onto the caller-supplied product object, which is
                    // then handed back as the result.
                    AutoMapper.Clone<ProductDetail, object>(detail, product);
                    data["result"] = product;
                    arg.Handled = true;
                }
                else
                {
                    var parser = new AliProductParser2016(html,App.GetSession());
                    var detail = parser.Parse();
                    AutoMapper.Clone<ProductDetail, object>(detail, product);
                    data["result"] = product;
                    arg.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // The full page HTML is written to the log with the exception.
                LogWriter.WriteTextToLogFile(string.Format("解析产品出错,pagecode:{0}", html), ex);
                data["result"] = ex.Message;
                arg.Handled = false;
            }
        }


        /// <summary>
        /// Only the two event handlers are removed; the menu item, SQLite function and assembly
        /// resolver stay registered.
        /// </summary>
        public void UnLoad()
        {
            App.EventProxyer.UnRegister("Import_AliOnlineProduct", ImportAliOnlineProductHandler);
            App.EventProxyer.UnRegister("Get_AliCategroyAttribute", GetAliCategoryAttributeHandler);
        }
    }
}
