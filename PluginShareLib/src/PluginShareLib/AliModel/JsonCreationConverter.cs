/*
 * Abstract Newtonsoft converter base whose subclasses build a T from a parsed JSON object.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PluginShareLib.AliModel
{
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        // 根据字符串类型返回数据类对象
        protected abstract T Create(Type objectType, JObject jsonObject);
    }
}
