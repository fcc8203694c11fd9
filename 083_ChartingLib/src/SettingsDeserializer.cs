using Newtonsoft.Json;

/// <summary>
/// Reads chart settings stored as the third part of a semicolon-separated record.
/// </summary>
internal sealed class SettingsDeserializer
{
    /// <summary>
    /// Returns default(T) when the record has fewer than three parts; otherwise the third part is
    /// read as JSON.
    /// </summary>
    internal static T Deserialize<T>(string serializedData)
    {
        var parts = serializedData.Split(';');

        if (parts.Length < 3)
        {
            return default(T);
        }

        return JsonConvert.DeserializeObject<T>(parts[2]);
    }
}
