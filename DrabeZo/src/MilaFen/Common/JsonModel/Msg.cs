/*
 * Plain data carriers for serialized messages: message wraps one text, MsgPackage pairs a flag
 * with a payload string, Token holds two strings, L gathers five strings with a creation time, and
 * LR holds flags, text and time values.
 */
using System;

namespace MilaFen.Common.JsonModel
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class message
    {
        public string Message { get; set; }

        public message(string msg)
        {
            Message = msg;
        }
    }
    /// <summary>
    /// 消息包格式
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class MsgPackage
    {
        /// <summary>
        /// When Tag is true, MessageBuilder.GetMessage decrypts Data with AES using its key and IV;
        /// otherwise Data is used directly as JSON.
        /// </summary>
        public bool Tag { get; set; }
        public string Data { get; set; }
        public MsgPackage()
        {

        }
    }

    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class Token
    {
        public string t1 { get; set; }
        public string t2 { get; set; }
        public Token()
        { }
    }

    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class L
    {
        public string U { get; set; }
        public string C { get; set; }
        public string Us { get; set; }
        public string CN { get; set; }
        public string V { get; set; }
        public DateTime T { get; set; }

        /// <summary>
        /// Parameters map to properties in this order: url to U, c to C, u to Us, cC to CN, v to V.
        /// </summary>
        public L(string url, string c, string u, string cC, string v)
        {
            U = url;
            C = c;
            Us = u;
            CN = cC;
            V = v;
            // T takes local time at construction, not UTC.
            T = DateTime.Now;
        }
    }
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class LR
    {
        public bool s { get; set; }
        public string Er { get; set; }
        public DateTime time { get; set; }
        public string v { get; set; }
        public DateTime st { get; set; }
        public DateTime et { get; set; }
        public bool kt { get; set; }
        public string d { get; set; }
    }
}
