/*
 * Holds the single shared context handed to plugins. The constructor stores the main form, config,
 * startup directory and event proxy service, then publishes itself as Default. The UI strip and
 * tab properties stay null until a caller sets them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DraraLin.Plugin
{
    public class AppContext
    {
        public static AppContext Default { get; private set; }

        #region 构造函数

        public AppContext(Form main, Model.ClientConfig config, IEventProxyService eps)
        {
            // Default is set only as the constructor's last step, so any second construction
            // throws.
            if (Default != null)
            {
                throw new Exception("AppContext只能初始化1次。");
            }
            ClientConfig = config;
            StartupPath = AppDomain.CurrentDomain.BaseDirectory;
            MainForm = main;
            Services = new Dictionary<Type, object>();
            Parameters = new Dictionary<object, object>();
            Plugins = new List<IPlugin>();
            // The same event proxy object is exposed as EventProxyer and is also stored in
            // Services under its interface type.
            Services[typeof(IEventProxyService)] = EventProxyer = eps;
            Default = this;
        }

        #endregion

        #region AppContext成员

        public Model.ClientConfig ClientConfig { get; private set; }

        public IEventProxyService EventProxyer { get; private set; }


        public string ServerUrlBase { get; set; }

        public int ProductId
        {
            // Always returns 0.
            get { return 0; }
        }

        public string StartupPath { get; private set; }


        public Form MainForm { get; private set; }

        public ToolStripContainer MainMenuStripContainer { get; set; }

        public MenuStrip MainMenuStrip { get; set; }

        public ToolStripContainer MainToolStripContainer { get; set; }

        public ToolStrip MainToolStrip { get; set; }

        public StatusStrip MainStatusStrip { get; set; }

        public TabControl MainTabControl { get; set; }

        public Dictionary<Type, object> Services { get; private set; }

        public Dictionary<object, object> Parameters { get; private set; }

        /// <summary>
        /// Plugins starts empty; the list reference is fixed, but callers can change its contents.
        /// </summary>
        public List<IPlugin> Plugins { get; }

        #endregion

        public Func<System.Net.CookieContainer> GetSession { get; set; }
    }
}
