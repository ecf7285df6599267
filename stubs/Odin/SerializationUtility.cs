// Stand-in for Odin Serializer (namespace Sirenix.Serialization): SerializationUtility handing on to Newtonsoft.Json, UTF-8 JSON bytes in every format.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Sirenix.Serialization
{
    public enum DataFormat { Binary, JSON, Nodes }

    public static class SerializationUtility
    {
        /// <summary>Values held as object (or as a base type) keep their runtime type through "$type".</summary>
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            DateParseHandling = DateParseHandling.None,
            ContractResolver = new FieldContractResolver(),
            Converters = { new StackConverter() },
        };

        /// <summary>
        /// The format argument is not read, so Binary, JSON and Nodes all give the same JSON text
        /// here. Odin itself writes its own binary layout for DataFormat.Binary, so Binary bytes
        /// saved by Odin are not JSON and fail to load through DeserializeValue.
        /// </summary>
        public static byte[] SerializeValue<T>(T value, DataFormat format) =>
            Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, typeof(T), settings));

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format) =>
            JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes), settings);

        /// <summary>Odin's rule: the fields Unity serializes (public, [SerializeField], [OdinSerialize]), not properties;
        /// objects are made without running a constructor when they have no parameterless one.</summary>
        private class FieldContractResolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                contract.DefaultCreator = () => UnityEngine.UnitySerializer.NewInstance(objectType);
                contract.DefaultCreatorNonPublic = false;
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnSerializingCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                UnityEngine.UnitySerializer.SerializedFields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        /// <summary>Keeps a Stack's order (Newtonsoft alone reads it back reversed).</summary>
        private class StackConverter : JsonConverter
        {
            public override bool CanConvert(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Stack<>);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(value.GetType().GetGenericArguments()[0]));
                foreach (var item in ((System.Collections.IEnumerable)value).Cast<object>().Reverse()) list.Add(item);
                serializer.Serialize(writer, list);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                var list = (System.Collections.IEnumerable)serializer.Deserialize(reader, typeof(List<>).MakeGenericType(objectType.GetGenericArguments()[0]));
                return Activator.CreateInstance(objectType, list);
            }
        }
    }
}
