// Stands for LitJson's JsonMapper (and the JsonWriter / IJsonWrapper types that src/LitJson/JsonTypes.cs names):
// the game saves its RWData objects (PlayerData, SettingData, OfflineData, ...) as JSON in PlayerPrefs.
// As LitJson does, an object is written with its public fields and readable public properties, and read back
// into a new object made with its parameterless constructor, setting the public fields and writable properties.
// The work is handed on to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
    public class JsonMapper
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true
        };

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "null";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    /// <summary> LitJson's writer, handed to exporters (ExporterFunc); the game registers none </summary>
    public class JsonWriter
    {
    }

    /// <summary> LitJson's wrapper of JSON values (WrapperFactory); the game makes none </summary>
    public interface IJsonWrapper
    {
    }
}
