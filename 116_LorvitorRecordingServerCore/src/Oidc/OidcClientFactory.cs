/*
 * Builds an OidcClient for an authority after checking its host against ServerEndpointModel. The
 * discovery document is fetched first so that its issuer decides which client id and scope are
 * used. Endpoint and issuer-name validation are turned off both for that fetch and in the client's
 * own policy.
 */
using System;
using System.Threading.Tasks;
using Duende.IdentityModel.Client;
using Duende.IdentityModel.OidcClient;
using Duende.IdentityModel.OidcClient.Browser;
using Duende.IdentityModel.OidcClient.Infrastructure;
using ZenlaTia.Models;

namespace Lorvitor.RecordingServerCore.Oidc;

public class OidcClientFactory
{
    private static string _RecordingServerClientId => "<recording-server-client-id>";
    private static string _LorvitorCloudClientId => "<cloud-client-id>";
    
    public static async Task<OidcClient> Create(string authorityUrl, IBrowser? browser = null) 
    {
        // make sure user is not connecting to any servers that aren't from dalbevik
        if (ServerEndpointModel.IsServerHostAllowed(authorityUrl))
        {
            var options = await GetOptions(authorityUrl, browser);
            return new OidcClient(options);
        }
        throw new ArgumentException("Server host is not allowed");
    }

    private static async Task<OidcClientOptions> GetOptions(string authorityUrl, IBrowser? browser = null) {
        var cache = new DiscoveryCache(authorityUrl, new DiscoveryPolicy {ValidateEndpoints = false, ValidateIssuerName = false});
        var discoveryDocument = await cache.GetAsync();
        // An issuer containing cognito, in any letter case, selects the recording-server/score
        // scope and client id; any other issuer gets offline_access and the cloud client id, so
        // the scope becomes for example openid offline_access.
        var name = IsRecordingServer(discoveryDocument.Issuer) ? "recording-server/score" : "offline_access";

        return new OidcClientOptions {
            Authority = authorityUrl,
            ClientId = IsRecordingServer(discoveryDocument.Issuer) ? _RecordingServerClientId : _LorvitorCloudClientId,
            RedirectUri = "http://localhost:59997",
            Browser = browser,
            Scope = $"openid {name}",
            Policy = {
                Discovery = {
                    ValidateIssuerName = false,
                    ValidateEndpoints = false
                }
            }
        };
    }

    private static bool IsRecordingServer(string authorityUrl)
    {
        // The parameter receives the discovery document's issuer, not the authority URL passed to
        // Create.
        return authorityUrl.ToLowerInvariant().Contains("cognito");
    }
}
