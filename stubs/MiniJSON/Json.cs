// Stand-in for MiniJSON (namespace MiniJSON): the typed Json.Deserialize<T>, handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
