using System.Text.Json;
using Newtonsoft.Json;

namespace MiniUi.Core.Helpers;

/// <summary>
/// For serializing/deserializing JSON between LocalSettingsService and FileService
/// </summary>
public static class Json
{

    public static async Task<T> ToObjectAsync<T>(string value)
    {
        // Uses Newtonsoft, while FromJson and ToJson use System.Text.Json; values written by one
        // are not guaranteed to read back with the other.
        return await Task.Run(() => JsonConvert.DeserializeObject<T>(value));
    }

    public static async Task<string> StringifyAsync(object value)
    {
        return await Task.Run(() => JsonConvert.SerializeObject(value));
    }


    /// <summary>
    /// Case-insensitive property matching applies only to FromJson.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new()
        { PropertyNameCaseInsensitive = true };

    // These are extensions methods on objects (not the entire class) hence this syntax
    public static T FromJson<T>(this string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, _jsonOptions);
    public static string ToJson<T>(this T obj) where T : class => System.Text.Json.JsonSerializer.Serialize(obj, _jsonOptions);

    /// <summary>
    /// Deep copy by a System.Text.Json round trip, so only serializable public state survives.
    /// </summary>
    public static T Clone<T>(this T obj) where T : class
    {
        var str = obj.ToJson();
        if (str is null) return null;

        return str.FromJson<T>();
    }
}
