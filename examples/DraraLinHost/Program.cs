// Example host: a stand-in for the real host program. It builds the AppContext, loads the
// plug-ins from plugins/*.plg and shows the window that their jobs run from.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DraraLin.Infrastructure;
using DraraLin.Infrastructure.Common;
using DraraLin.Plugin;
using DraraLin.Plugin.Model;
using AppContext = DraraLin.Plugin.AppContext;

namespace DraraLinHost
{
    public static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var settings = ConfigurationManager.AppSettings;
            var form = new MainForm();
            var app = Start(form, new ClientConfig { UserName = settings["UserName"], ShopHost = settings["ShopHost"] });
            form.FormClosed += (sender, e) =>
            {
                foreach (var plugin in app.Plugins)
                    plugin.UnLoad();
            };
            Application.Run(form);
        }

        /// <summary>
        /// Builds the context over the main form and loads each plug-in of plugins/ into it.
        /// </summary>
        public static AppContext Start(MainForm form, ClientConfig config)
        {
            var session = new CookieContainer();
            var app = new AppContext(form, config, new EventProxyService())
            {
                MainTabControl = form.MainTabControl,
                MainToolStrip = form.MainToolStrip,
                GetSession = () => session
            };
            foreach (var file in Directory.GetFiles(Path.Combine(app.StartupPath, "plugins"), "*.plg"))
            {
                try
                {
                    var type = GetTypes(AssemblyHelper.Load(file))
                        .FirstOrDefault(t => typeof(IPlugin).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
                    if (type == null)
                        continue;
                    var plugin = (IPlugin)Activator.CreateInstance(type);
                    plugin.Load(app);
                    app.Plugins.Add(plugin);
                }
                catch (Exception ex)
                {
                    LogWriter.WriteTextToLogFile("加载插件失败：" + file, ex);
                }
            }
            return app;
        }

        // Types that need an assembly this runtime lacks (WPF under Mono) are passed over.
        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
