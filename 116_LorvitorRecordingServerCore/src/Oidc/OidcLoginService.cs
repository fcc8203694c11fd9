/*
 * Supplies an OIDC access token by trying three sources in order: an unexpired cached token, a
 * refresh using the refresh token, then interactive login. A static semaphore serializes
 * GetLoginToken across all instances. The login task, refresh task and user info are also static,
 * so callers share one in-flight request. Tokens are stored encrypted through DataProtectionHelper
 * in a .sessid file named after the user or the tenant. That file is read once, on the first
 * GetLoginToken. ClearSavedTokens wipes the tokens from memory and deletes the file on a
 * background task.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Duende.IdentityModel.OidcClient;
using Duende.IdentityModel.OidcClient.Results;
using Microsoft.Extensions.Logging;
using Lorvitor.ComponentModel;
using ZenlaTia;
using ZenlaTia.Models;

namespace Lorvitor.RecordingServerCore.Oidc
{
    public class OidcLoginService : IOidcLoginService
    {
        /// <summary>
        /// Created on the first GetLoginToken and then reused by this instance.
        /// </summary>
        private OidcClient _oidcClient;
        private readonly OidcTokenHandler _tokenHandler;
        private readonly ILogger _logger;

        /// <summary>
        /// Static, so all instances await the same pending login; a completed task is replaced the
        /// next time a login is needed.
        /// </summary>
        private static Task<LoginResult> _loginTask;
        private static Task<RefreshTokenResult> _refreshTask;

        private DateTimeOffset? _tokenExpiry;
        /// <summary>
        /// Shared by all instances; ClearSavedTokens on any instance resets it for all of them.
        /// </summary>
        private static UserInfoResult _userInfo;

        private readonly string _tenantId;
        private readonly string _authServerPath;
        private bool _fileCacheInitialized;
        private readonly string _userId;

        /// <summary>
        /// An empty string means no token; every check uses IsNullOrEmpty.
        /// </summary>
        private string _refreshToken = string.Empty;
        private string _accessToken = string.Empty;

        /// <summary>
        /// Holds a single slot and is static, so at most one GetLoginToken runs at a time in the
        /// whole process.
        /// </summary>
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Returns the "sub" claim, or an empty string when there is no user info or no such claim.
        /// </summary>
        public static string UserIdFromClaims =>
            _userInfo?.Claims?.FirstOrDefault(x => x.Type == "sub")?.Value ?? string.Empty;

        public OidcLoginService(string serverPathProvider, string tenantId, string userId, ILogger injectedLogger = null)
        {
            _tokenHandler = new OidcTokenHandler();
            // Completion of the handler's browser step is forwarded to subscribers as
            // LoginComplete.
            _tokenHandler.BrowserInvokeComplete += TokenHandlerOnTokenHandlerInvokeComplete;
            _userId = userId;
            _logger = injectedLogger ?? Log4netAdapter.GetLogger<OidcLoginService>();

            // A whitespace-only tenant id is rejected, while the server path only has to be
            // non-null.
            if (string.IsNullOrWhiteSpace(tenantId))
                throw new ArgumentNullException(nameof(tenantId));

            _tenantId = tenantId;
            _authServerPath = serverPathProvider ?? throw new ArgumentNullException(nameof(serverPathProvider));
        }

        private void TokenHandlerOnTokenHandlerInvokeComplete(object sender, EventArgs e)
        {
            LoginComplete?.Invoke(sender, e);
        }

        public event EventHandler LoginComplete;

        public async Task<string> GetLoginToken()
        {
            await Semaphore.WaitAsync();

            // Runs inside the lock, so the file cache is loaded once before any client is created.
            if (!_fileCacheInitialized)
                InitializeFileCache();

            try
            {
                _oidcClient ??= await OidcClientFactory.Create(_authServerPath, _tokenHandler);
                string token = await InternalGetLoginToken();

                // User info is fetched here only while it is still unset; RefreshToken reloads it
                // after each refresh.
                if (token != null && _userInfo == null)
                    _userInfo = await _oidcClient.GetUserInfoAsync(_accessToken);
                return token;
            }
            finally
            {
                Semaphore.Release();
            }
        }

        public void ClearSavedTokens()
        {
            _accessToken = string.Empty;
            _refreshToken = string.Empty;
            _tokenExpiry = null;
            _userInfo = null;
            // The access token, refresh token and expiry are cleared synchronously, so the next
            // GetLoginToken goes straight to interactive login.
            DeleteSessionFileInBackground();
        }

        /// <summary>
        /// Valid only with a non-empty token and an expiry strictly in the future. A null expiry
        /// fails even when the token is set, and an expiry equal to now counts as expired.
        /// </summary>
        public static bool IsNonEmptyNotExpiredAccessToken(string accessToken, DateTimeOffset? expiry)
        {
            if (string.IsNullOrEmpty(accessToken))
                return false;

            return expiry.HasValue && !(expiry.Value <= DateTimeOffset.UtcNow);
        }

        private async Task<string> InternalGetLoginToken()
        {
            if (IsNonEmptyNotExpiredAccessToken(_accessToken, _tokenExpiry))
                return _accessToken;

            // A failed refresh is only logged, and the method falls through to a full login.
            if (!string.IsNullOrEmpty(_refreshToken))
                try
                {
                    return await RefreshToken();
                }
                catch (Exception e)
                {
                    _logger.LogDebug("Could not refresh the token. Inner message: " + e.Message);
                }

            _logger.LogDebug("Acquiring new refresh token");
            // A login that is still pending is awaited instead of a second one being started.
            if (_loginTask == null || _loginTask.IsCompleted)
                _loginTask = _oidcClient.LoginAsync();

            LoginResult loginResult = await _loginTask;

            // On error nothing is stored or saved, and the caller receives an exception carrying
            // the error text.
            if (loginResult.IsError)
            {
                _logger.LogError("Error during login: {message}", loginResult.Error);
                throw new Exception(loginResult.Error);
            }

            _refreshToken = loginResult.RefreshToken;
            _accessToken = loginResult.AccessToken;
            _tokenExpiry = loginResult.AccessTokenExpiration;
            SaveUpdatedTokensToFile();
            return loginResult.AccessToken;
        }

        private async Task<string> RefreshToken()
        {
            if (string.IsNullOrEmpty(_refreshToken))
            {
                _accessToken = string.Empty;
            }

            if (_refreshTask == null || _refreshTask.IsCompleted)
                _refreshTask = _oidcClient.RefreshTokenAsync(_refreshToken);

            RefreshTokenResult refreshResults = await _refreshTask;

            if (refreshResults.IsError)
                throw new Exception(refreshResults.Error + " " + refreshResults.ErrorDescription);

            // The old refresh token is kept when the server does not return a new one.
            _refreshToken = refreshResults.RefreshToken ?? _refreshToken;
            _accessToken = refreshResults.AccessToken;
            _tokenExpiry = refreshResults.AccessTokenExpiration;
            SaveUpdatedTokensToFile();
            _userInfo = await _oidcClient.GetUserInfoAsync(_accessToken);

            return refreshResults.AccessToken;
        }

        private string GetSessionFilePath()
        {
            // The user id is preferred, with the tenant id as fallback. For example, an empty user
            // id and tenant "abc" give LorvitorSessid/abc.sessid under the local application path.
            string id = !string.IsNullOrWhiteSpace(_userId) ? _userId : _tenantId;
            return Path.Combine(Path.Combine(ComponentModelUtilities.LocalApplicationPath, "LorvitorSessid"), id + ".sessid");
        }

        private void InitializeFileCache()
        {
            // Set before the file is read, so a missing or unreadable file is not retried on later
            // calls.
            _fileCacheInitialized = true;
            string cacheFile = GetSessionFilePath();

            if (!File.Exists(cacheFile))
            {
                _logger.LogDebug("File " + cacheFile + " does not exist. Returning");
                return;
            }

            try
            {
                _logger.LogDebug("Reading and decrypting the contents of " + cacheFile + ".");

                string encryptedContents = File.ReadAllText(cacheFile);
                string data = DataProtectionHelper.Unprotect(encryptedContents);
                var cache = TokenModel.FromJsonString(data);

                // When the stored access token is missing or expired, nothing is loaded, including
                // the refresh token. The next call then goes to interactive login.
                if (!IsNonEmptyNotExpiredAccessToken(cache.AccessToken, cache.AccessTokenExpiry))
                {
                    _logger.LogWarning("Failed to initialize token from file: Access Token invalid or expired");
                    return;
                }

                _logger.LogDebug("Tokens from file are valid");
                _accessToken = cache.AccessToken;
                _tokenExpiry = cache.AccessTokenExpiry;
                _refreshToken = cache.RefreshToken;
            }
            catch (Exception e)
            {
                _logger.LogWarning("Failed to initialize token from file: {message}", e.Message);
            }
        }

        private void SaveUpdatedTokensToFile()
        {
            try
            {
                string sessionFilePath = GetSessionFilePath();

                string directory = Path.GetDirectoryName(sessionFilePath);
                if (!Directory.Exists(directory) && directory != null)
                    Directory.CreateDirectory(directory);

                // A null expiry is stored as MinValue, which reads back as expired.
                var cache = new TokenModel { AccessToken = _accessToken, RefreshToken = _refreshToken, AccessTokenExpiry = _tokenExpiry ?? DateTimeOffset.MinValue };
                string data = DataProtectionHelper.Protect(cache.ToJsonString());
                File.WriteAllText(sessionFilePath, data);
                _logger.LogDebug("Saved new tokens to " + sessionFilePath);
            }
            catch (Exception e)
            {
                // A failed save is only logged; the tokens stay usable in memory for this process.
                _logger.LogWarning("Failed to save tokens to file: {message}", e.Message);
            }
        }

        private void DeleteSessionFileInBackground()
        {
            // The path is computed on the calling thread, before the background task starts.
            var filePath = GetSessionFilePath();

            // Delete the file in a background thread, because deleting the file can hang on a network drive if the network drive is not available anymore.
            Task.Run(() =>
            {
                try
                {
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                }
                catch (Exception e)
                {
                    // Errors are only logged, because nothing awaits this task.
                    _logger?.LogError("Failed to delete token cache file: {message}", e.Message);
                }
            });
        }
    }
}
