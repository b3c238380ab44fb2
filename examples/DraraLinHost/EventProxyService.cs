// Example host: a stand-in for the real host program's event proxy.
using System.Collections.Generic;
using DraraLin.Plugin;
using DraraLin.Plugin.Model;

namespace DraraLinHost
{
    /// <summary>
    /// Keeps the handlers by event name and calls them, in the order they came, on Publish.
    /// </summary>
    public class EventProxyService : IEventProxyService
    {
        private readonly Dictionary<string, EventProxyHandler> _handlers = new Dictionary<string, EventProxyHandler>();

        public void Register(string name, EventProxyHandler eventproxy)
        {
            EventProxyHandler handler;
            _handlers.TryGetValue(name, out handler);
            _handlers[name] = handler + eventproxy;
        }

        public void UnRegister(string name, EventProxyHandler eventproxy)
        {
            EventProxyHandler handler;
            if (_handlers.TryGetValue(name, out handler))
                _handlers[name] = handler - eventproxy;
        }

        public void Publish(string name, EventProxyArgs args)
        {
            EventProxyHandler handler;
            if (_handlers.TryGetValue(name, out handler) && handler != null)
                handler(args);
        }
    }
}
