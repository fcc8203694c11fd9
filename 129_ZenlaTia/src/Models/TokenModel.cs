/*
 * Holds an access token, its expiry and a refresh token, and round-trips them through
 * System.Text.Json.
 */
using System;
using System.Text.Json;

namespace ZenlaTia.Models;

public class TokenModel
{
    public string? AccessToken { get; set; }
    public DateTimeOffset AccessTokenExpiry { get; set; }
    public string? RefreshToken { get; set; }

    /// <summary>
    /// Compares against the current UTC time, so a default expiry counts as already expired.
    /// </summary>
    public bool IsTokenExpired => AccessTokenExpiry < DateTimeOffset.UtcNow;

    public static TokenModel Empty => new();

    public string ToJsonString()
    {
        return JsonSerializer.Serialize(this);
    }

    public static TokenModel? FromJsonString(string json)
    {
        // Returns null when the JSON is the literal null.
        return JsonSerializer.Deserialize<TokenModel>(json);
    }
}
