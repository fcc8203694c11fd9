/*
 * Turns server hosts into HTTPS OpenID discovery-document URLs and checks hosts against an
 * allow-list of domains. A tenant id taken from a "provider" query parameter can be appended to
 * the discovery path. The allow-list is stored once, either through Initialize or, on the first
 * host check, from DefaultAllowedServers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ZenlaTia.Models;

public static class ServerEndpointModel
{
    private static IEnumerable<string>? _allowedServers;

    public static string ToAuthorityEndpoint(this string host)
    {
        return GetAuthorityEndpointFromServerHost(host);
    }

    public static string ToTenantAuthorityEndpoint(this string host, string tenantId)
    {
        var authEndpoint = GetAuthorityEndpointFromServerHost(host);
        return authEndpoint.UriPathCombine(tenantId);
    }

    public static string ToTenantDiscoveryDocument(this string uriFullPath)
    {
        // The Uri constructor throws on a relative or malformed string.
        var uri = new Uri(uriFullPath);

        var serverHost = uri.GetLeftPart(UriPartial.Authority);

        var tenantIdPart = GetTenantIdPart(uriFullPath);

        var endpoint = GetAuthorityEndpointFromServerHost(serverHost);

        return endpoint.UriPathCombine(tenantIdPart);
    }

    public static string UriPathCombine(this string rootUri, string append)
    {
        // An empty or null tenant part leaves the discovery URL without a trailing segment.
        if (string.IsNullOrEmpty(append)) return rootUri;
        
        return $"{rootUri.TrimEnd('/')}/{append.TrimStart('/')}";
    }

    public static string GetAuthorityEndpointFromServerHost(string serverHost)
    {
        var url = EnsureHttps(serverHost);
        return url.UriPathCombine(".well-known/openid-configuration");
    }

    public static string GetTenantIdPart(string serverHost)
    {
        string? tenantIdPart = null;

        // With no "?", Last returns the whole string, which is then parsed as a query string.
        var serverHostPart = serverHost.Split('?').Last();
        var parsedQS = HttpUtility.ParseQueryString(serverHostPart);
        tenantIdPart = parsedQS.Get("provider");

        return tenantIdPart ?? string.Empty;
    }
    
    public static string EnsureHttps(string serverHost)
    {
        if (serverHost.StartsWith("https://"))
            return serverHost;

        if (serverHost.StartsWith("http"))
            return serverHost.Replace("http", "https");

        return $"https://{serverHost}";
    }

    static IEnumerable<string>? GetServerList()
    {
        // On the first call without a prior Initialize, the defaults become the stored list, so a
        // later Initialize with the default flag throws.
        return _allowedServers ?? Initialize(DefaultAllowedServers);
    }

    public static IEnumerable<string> DefaultAllowedServers => new[]{
        "center.security.welralio.net",
        "center.security.welralio.com",
        "security.welralio.com",
        "security.welralio.net",
        "center.test.security.welralio.net",
        "center.test.security.welralio.com",
        "test.security.welralio.com",
        "test.security.welralio.net"
    }; 
    /// <summary>
    /// Only the first call stores a list, and it is copied with ToList. Later calls throw or, with
    /// the flag false, return the stored list and ignore the argument.
    /// </summary>
    public static IEnumerable<string> Initialize(IEnumerable<string> allowedServers, bool throwIfAllreadyInitialized = true)
    {
        if (_allowedServers != null)
        {
            if (throwIfAllreadyInitialized)
                throw new InvalidOperationException("Already initialized");

            return _allowedServers;
        }
        var list = allowedServers.ToList();
        _allowedServers = list;

        return list;
    }

    public static bool IsServerHostAllowed(this string serverHost)
    {
        var allowedServers = GetServerList();
        if (allowedServers == null) return false;

        // A host is allowed when it matches any entry, either exactly or as a subdomain.
        return allowedServers.Any(serverHost.EndsWithOrIsDomain);
    }

    /// <summary>
    /// Any parse failure, including a relative string, yields an empty host rather than an
    /// exception.
    /// </summary>
    public static string GetServerHostFromUriString(string uriString)
    {
        try
        {
            var uri = new Uri(uriString);

            return uri.Host;
        }
        catch (Exception)
        {
            // Handle the exception here, but don't log it here
            return string.Empty;
        }
    }

    /// <summary>
    /// host must parse as an absolute URI. A bare name gives an empty host and never matches. The
    /// leading dot stops "mysecurity.welralio.com" matching "security.welralio.com".
    /// </summary>
    public static bool EndsWithOrIsDomain(this string host, string domain)
    {
        return GetServerHostFromUriString(host)
            .EndsWith($".{domain}") || GetServerHostFromUriString(host) == domain;
    }
}
