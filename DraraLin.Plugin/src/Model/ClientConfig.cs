/*
 * Plain data holder of settable client settings, which AppContext receives at construction and
 * exposes as ClientConfig.
 */
namespace DraraLin.Plugin.Model
{
    public class ClientConfig
    {
        public string AgentName { get; set; }
        public string Uin { get; set; }
        public string UserName { get; set; }
        public string ShopHost { get; set; }
        public string LicenseVer { get; set; }
        public bool KeyType { get; set; }
        public string Scope { get; set; }
    }
}
