/*
 * Holds an access token, its expiry time and a refresh token, and converts them to and from JSON
 * with System.Text.Json.
 */
using System;

namespace ZenlaTia.Models;

public class AccessTokenModel
{
    public string? AccessToken { get; set; }

    public DateTimeOffset AccessTokenExpiry { get; set; }

    public string? RefreshToken { get; set; }

    /// <summary>
    /// An expiry left at its default value counts as expired.
    /// </summary>
    public bool IsTokenExpired
        => AccessTokenExpiry < DateTimeOffset.UtcNow;

    public string ToJsonString()
        => System.Text.Json.JsonSerializer.Serialize(this);

    public static AccessTokenModel? FromJsonString(string json)
        => System.Text.Json.JsonSerializer.Deserialize<AccessTokenModel>(json);
}
