/*
 * Declares the callback signature that receives EventProxyArgs for published events.
 */
using DraraLin.Plugin.Model;

namespace DraraLin.Plugin
{
	public delegate void EventProxyHandler(EventProxyArgs args);
}
