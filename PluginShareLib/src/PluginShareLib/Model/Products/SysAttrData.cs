namespace PluginShareLib.Model.Products
{
    /// <summary>
    /// One node of the category attribute tree: its data, and its value nodes below it.
    /// </summary>
    public class SysAttrData
    {
        public SysAttrItem data { get; set; }
        public SysAttrData[] nodes { get; set; }
    }

    public class SysAttrItem
    {
        public string id { get; set; }
        public string value { get; set; }
    }
}
