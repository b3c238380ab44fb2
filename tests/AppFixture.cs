using System;
using System.IO;
using DraraLin.Plugin.Model;
using DraraLinHost;
using Xunit;
using AppContext = DraraLin.Plugin.AppContext;

namespace DraraLin.Tests
{
    /// <summary>
    /// The one AppContext of the test process, built and loaded with the plug-ins by the example
    /// host's own code, for a user of its own, so each run gets a fresh per-user database.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public AppFixture()
        {
            var config = new ClientConfig { UserName = "test-" + Guid.NewGuid().ToString("N"), ShopHost = "lamps.en.alibaba.com" };
            Form = new MainForm();
            App = Program.Start(Form, config);
        }

        public MainForm Form { get; }
        public AppContext App { get; }

        public string UserFolder
        {
            get { return Path.Combine(App.StartupPath, "DataFolder", App.ClientConfig.UserName); }
        }

        public void Dispose()
        {
            foreach (var plugin in App.Plugins)
                plugin.UnLoad();
            if (Directory.Exists(UserFolder))
                Directory.Delete(UserFolder, true);
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
