using System;
using System.IO;
using System.Windows.Forms;
using DraraLin.Plugin.Model;
using Xunit;
using AppContext = DraraLin.Plugin.AppContext;

namespace DraraLin.Tests
{
    /// <summary>
    /// The one AppContext of the test process, for a user of its own, so each run gets a fresh
    /// per-user database.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public AppFixture()
        {
            var config = new ClientConfig { UserName = "test-" + Guid.NewGuid().ToString("N"), ShopHost = "lamps.en.alibaba.com" };
            App = AppContext.Default ?? new AppContext(new Form(), config, null);
        }

        public AppContext App { get; }

        public string UserFolder
        {
            get { return Path.Combine(App.StartupPath, "DataFolder", App.ClientConfig.UserName); }
        }

        public void Dispose()
        {
            if (Directory.Exists(UserFolder))
                Directory.Delete(UserFolder, true);
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
