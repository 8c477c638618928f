// Stand-in for LitJson's JsonMapper (not served): object <-> JSON text for the save, handed on to System.Text.Json with public fields included.
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
