/*
 * Builds a login service whose authority endpoint and tenant id both come from the current session
 * id. When SessionIdHelper is not initialized, an empty id is passed and the constructor throws
 * ArgumentNullException.
 */
using Microsoft.Extensions.Logging;
using ZenlaTia.Models;

namespace Lorvitor.RecordingServerCore.Oidc
{
    public static class OidcLoginServiceFactory
    {
        public static OidcLoginService CreateService(string authServerUrl, string userId, ILogger logger)
        {
            string sessionId = SessionIdHelper.IsInitialized ? SessionIdHelper.SessionId : string.Empty;
            return new OidcLoginService(ServerEndpointModel.ToTenantAuthorityEndpoint(authServerUrl, sessionId), sessionId, userId, logger);
        }
    }
}
