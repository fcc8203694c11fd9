/*
 * Keeps an OIDC access token for the current session stored on disk, encrypted with a data
 * protector. PrepareTokens first creates the session storage folder, then, if a stored file
 * exists, decrypts and parses it; an unexpired token ends the call with no login. Otherwise the
 * stored refresh token seeds a new login service, and the fetched token, expiry and refresh token
 * are serialized, protected and written to the session path. Each dependency can be injected
 * through the constructor; unset ones fall back to defaults built on demand.
 */
using System.IO.Abstractions;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.Logging;
using Lorvitor.RecordingServerCore.Oidc;
using ZenlaTia;
using ZenlaTia.Models;
using OidcTokenProvider;
using static ElriLin.TokenPrepper;
using AccessTokenModel = ZenlaTia.Models.AccessTokenModel;

namespace ElriLin;

public class TokenPrepper
{ 
    /// <summary>
    /// Factory for the login service; an empty existingRefreshToken means there is no stored
    /// refresh token to reuse.
    /// </summary>
    public delegate IOidcLoginService GetOidcLoginService(string authority, string existingRefreshToken = "");
    private readonly IFileSystem? _fileSystem;
    private readonly ILoggerFactory? _loggerFactory;
    private readonly GetOidcLoginService? _loginServiceProvider;
    private readonly IDataProtector? _dataProtector;

    /// <summary>
    /// With no injected file system, a new real file system is built on each access.
    /// </summary>
    private IFile File => _fileSystem?.File ?? new FileSystem().File;
    private ILoggerFactory LoggerFactory => _loggerFactory ?? Program.LoggerFactory;
    private ILogger<TokenPrepper> Logger => LoggerFactory.CreateLogger<TokenPrepper>();
    private GetOidcLoginService LoginServiceProvider => _loginServiceProvider ?? DefaultGetOidcLoginService;
    /// <summary>
    /// Unprotect only reads payloads made by a protector with matching keys and purpose, so reads
    /// and writes rely on this same source.
    /// </summary>
    private IDataProtector DataProtector => _dataProtector ?? new DataProtectionService().DataProtectorWrapper.DataProtector;

    public TokenPrepper(ILoggerFactory? loggerFactory = null, IFileSystem? fileSystem = null, GetOidcLoginService? provider = null, IDataProtector? dataProtector = null)
    {
        _loggerFactory = loggerFactory;
        _fileSystem = fileSystem;
        _loginServiceProvider = provider;
        _dataProtector = dataProtector;
    }
    public async Task PrepareTokens(string authorityUrl)
    {
        var sessionId = SessionIdHelper.SessionId;
        // Creating the folder up front gives the final WriteAllText a directory to write into.
        EnsureDirectoryFromFilePath(SessionIdHelper.GetSessionStorageFullFilePath(sessionId));
        
        // find existing, if it is thee then log ok, if not then get new token and save to above...
        var oidc = LoginServiceProvider(authorityUrl);
        if (File.Exists(SessionIdHelper.GetExistingSessionStorageFile(sessionId)))
        {
            Logger.LogInformation("Found existing token file");
            // has the token expired 
            var exitingContents = File.ReadAllText(SessionIdHelper.GetExistingSessionStorageFile(sessionId));
            var accessToken = AccessTokenModel.FromJsonString(DataProtector.Unprotect(exitingContents));
            // The property pattern is also false when FromJsonString returns null.
            if (accessToken is { IsTokenExpired: false })
            {
                Logger.LogInformation("Existing token is not expired, expiy: {date}", accessToken.AccessTokenExpiry);
                return;
            }
            Logger.LogInformation("Refresh token can be used");
            // Replaces the service made above so the login can reuse the stored refresh token.
            oidc = LoginServiceProvider(authorityUrl, accessToken.RefreshToken);
        }        
    
        Logger.LogInformation("Getting access token");
        var tokenValue = await oidc.GetLoginToken();
        var tokenExpiry = oidc.GetTokenExpiry();
        var refreshToken = oidc.GetRefreshToken();
        var accessTokenModel = new AccessTokenModel()
        {
            AccessToken = tokenValue, RefreshToken = refreshToken, AccessTokenExpiry = tokenExpiry!.Value
        };
        var protectedContents = DataProtector.Protect(accessTokenModel.ToJsonString());
    
        var actualFileName = SessionIdHelper.GetSessionStorageFullFilePath(sessionId);
        Logger.LogInformation("Saving access token");
        File.WriteAllText(actualFileName, protectedContents);
    }
    
    private void EnsureDirectoryFromFilePath(string value)
    {
        // Without an injected file system the helper creates the directory; otherwise the
        // abstraction is used so the injected file system sees the call.
        if (_fileSystem is null)
        {
            SessionIdHelper.EnsureDirectoryFromFilePath(value);
            return;    
        }
        _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(value));
    }

    public IOidcLoginService DefaultGetOidcLoginService(string authorityUrl, string existingRefreshToken = "")
    {
        // The login service reads the authority and refresh token through lambdas over these
        // arguments; the system browser is given port 59997.
        var loginService = new OidcLoginService(() => authorityUrl, null, new OpenSystemBrowser(59997, null),
            LoggerFactory.CreateLogger<OidcLoginService>(), () => existingRefreshToken, null);
        return loginService;
    }
}
