using System;
using Newtonsoft.Json.Converters;
using DrabeZo;
using Newtonsoft.Json;
using System.Web;
using MilaFen.Common.JsonModel;



namespace DrabeZo.Common
{
    /// <summary>
    /// 通讯协议中的消息构造
    /// </summary>
    public static class MessageBuilder
    {
        /// <summary>
        /// 得到消息
        /// </summary>
        public static T GetMessage<T>(string src, byte[] key, byte[] iv)
        {
            if (string.IsNullOrEmpty(src)) { throw new Exception("消息响应失败"); }
            // A reply starts with a success or failure tag; anything else counts as a malformed
            // message.
            if (src.StartsWith(MessageTags.msg_success))
            {
                // Only the leading tag is cut off, so a payload containing the tag text stays as
                // it is.
                string original = src.Substring(MessageTags.msg_success.Length);
                MsgPackage package = JsonConvert.DeserializeObject<MsgPackage>(original);
                string jsonData = "{}";
                // Tag set means Data is AES ciphertext that must be decrypted with the same key
                // and IV used for the request.
                if (package.Tag)
                {
                    jsonData = Cryptography.AESDecrypt(package.Data, key, iv);
                }
                else
                {
                    jsonData = package.Data;
                }
                return JsonConvert.DeserializeObject<T>(jsonData);
            }
            else if (src.StartsWith(MessageTags.msg_failed))
            {
                // A failure reply carries the server's error text after the tag, which becomes the
                // exception message.
                throw new Exception(src.Replace(MessageTags.msg_failed, ""));
            }
            else
            {
                throw new Exception("消息格式错误！");
            }
        }

        /// <summary>
        /// 构造RSA请求消息
        /// </summary>
        public static string BuildRPostData(bool tag, string data, byte[] publickey, byte[] modulus)
        {
            // The timestamp is in DateTime ticks (100 ns units), so each message differs even when
            // the data repeats.
            var msg = "m=" + (tag ? "1" : "0") + "&t=" + DateTime.Now.Ticks.ToString();
            if (tag)
            {
                var postData = Cryptography.RSAEncrypt(data, publickey, modulus);
                msg += "&data=" + postData;
            }
            else
            {
                // Unlike BuildPostData, plain data here is sent without HTML encoding; it is
                // URL-encoded so that '&', '=' and '+' stay inside the data field.
                msg += "&data=" + HttpUtility.UrlEncode(data);
            }
            return msg;
        }

        /// <summary>
        /// 构造请求消息
        /// </summary>
        public static string BuildPostData(bool tag, string data, byte[] key, byte[] iv)
        {
            var msg = "m=" + (tag ? "1" : "0") + "&t=" + DateTime.Now.Ticks.ToString();
            if (tag)
            {
                var postData = Cryptography.AESEncrypt(data, key, iv);
                msg += "&data=" + postData;
            }
            else
            {
                // Plain data is HTML-encoded, so the receiver has to decode it before reading the
                // JSON. The result is URL-encoded, so the entities' '&' don't split the form body.
                msg += "&data=" + HttpUtility.UrlEncode(HttpUtility.HtmlEncode(data));
            }
            return msg;
        }

        public static string BuildPostData(bool tag, object msg, byte[] key, byte[] iv)
        {
            // The object is serialized to JSON first and then sent through the string overload, so
            // the same tag and encryption rules apply.
            var json = JsonConvert.SerializeObject(msg);
            return BuildPostData(tag, json, key, iv);
        }
    }

    /// <summary>
    /// 消息包格式
    /// </summary>
    [System.Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class MessageTags
    {
        /// <summary>
        /// These tags are compared as literal prefixes of the reply text, so changing them breaks
        /// the parsing in GetMessage.
        /// </summary>
        public static readonly string msg_success = "{success}"; //成功时返回
        public static readonly string msg_failed = "{failed}";   //失败时返回
        public MessageTags()
        {
        }
    }
}
