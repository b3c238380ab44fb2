using System;

namespace DraraLin.Plugin
{
    /// <summary>
    /// Contract every plug-in implements; the host calls Load with the shared context and UnLoad
    /// when stopping it.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// 插件名称。
        /// </summary>
        string PluginName { get; }
        /// <summary>
        /// 插件详细说明。
        /// </summary>
        string PluginDetail { get; }
        /// <summary>
        /// 插件版本。
        /// </summary>
        Version Version { get; }
        /// <summary>
        /// 程序集名称。
        /// </summary>
        string AssemblyName { get; }
        /// <summary>
        /// 是否已加载。
        /// </summary>
        bool IsLoaded { get; }

        /// <summary>
        /// 加载插件时调用此方法。
        /// </summary>
        void Load(AppContext context);
        /// <summary>
        /// 卸载插件时调用此方法。
        /// 注，如果公开了服务给其它插件使用，停用插件时需检测是否有其它插件正在使用服务。
        /// </summary>
        void UnLoad();
    }
}
