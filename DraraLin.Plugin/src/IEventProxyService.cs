/*
 * Name-keyed publish/subscribe contract, where handlers register or unregister under a name and
 * Publish takes EventProxyArgs.
 */
using DraraLin.Plugin.Model;

namespace DraraLin.Plugin
{
    public interface IEventProxyService
    {
        void Register(string name, EventProxyHandler eventproxy);
        void UnRegister(string name, EventProxyHandler eventproxy);
        void Publish(string name, EventProxyArgs args);
    }
}
