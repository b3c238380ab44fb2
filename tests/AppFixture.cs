using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AliSite;
using DraraLin.Infrastructure.Util;
using DraraLin.Plugin.Model;
using DraraLinHost;
using Xunit;
using AppContext = DraraLin.Plugin.AppContext;

namespace DraraLin.Tests
{
    /// <summary>
    /// The one AppContext of the test process, built and loaded with the plug-ins by the example
    /// host's own code, for a user of its own, so each run gets a fresh per-user database. The
    /// AliSite stand-in answers the plug-ins' requests from Data/site.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public AppFixture()
        {
            var config = new ClientConfig { UserName = "test-" + Guid.NewGuid().ToString("N") };
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var free = ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            Site = new SiteServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "site"), free);
            ApiUrls.Root = Site.Root;
            Form = new MainForm();
            App = Program.Start(Form, config);
        }

        public SiteServer Site { get; }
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
            Site.Dispose();
            if (Directory.Exists(UserFolder))
                Directory.Delete(UserFolder, true);
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
