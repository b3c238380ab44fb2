/*
 * Payload types for event proxy handlers: a sender with an untyped argument, and a subtype that
 * adds Handled, Cancel and a Data dictionary.
 */
using System;
using System.Collections.Generic;

namespace DraraLin.Plugin.Model
{
    public class EventProxyArgs
    {
        public EventProxyArgs(object sender, object args)
        {
            Sender = sender;
            EventArgs = args;
        }
        public object Sender { get; set; }
        public object EventArgs { get; set; }
    }
    public class ProxyActionEventArgs : EventProxyArgs
    {
        /// <summary>
        /// A null args is replaced with System.EventArgs.Empty, Handled and Cancel start false, and
        /// Data starts empty.
        /// </summary>
        public ProxyActionEventArgs(object sender, object args = null) : base(sender, args ?? System.EventArgs.Empty)
        {
            Handled = false;
            Cancel = false;
            Data = new Dictionary<string, object>();
        }
        public bool Handled { get; set; }
        public bool Cancel { get; set; }
        public Dictionary<string, object> Data { get; set; }
    }
}
