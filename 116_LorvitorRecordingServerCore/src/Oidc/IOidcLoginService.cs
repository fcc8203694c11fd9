namespace Lorvitor.RecordingServerCore.Oidc;

/// <summary>
/// Interface that provides ways to get the current login token and clear saved tokens.
/// </summary>
public interface IOidcLoginService
{
    /// <summary>
    /// Event that fires when the login flow is complete
    /// </summary>
    event EventHandler LoginComplete;

    /// <summary>
    /// Get's the login token.
    /// </summary>
    Task<string> GetLoginToken();

    /// <summary>
    /// Clears the tokens 
    /// </summary>
    void ClearSavedTokens();
}
