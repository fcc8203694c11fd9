/*
 * DataProtectionService registers ASP.NET Core Data Protection in its own service collection. It
 * builds the provider on first use and creates one DataProtectorWrapper from it, passing in the
 * IDataProtectionProvider. The wrapper makes a protector for its purpose string on first use and
 * uses it to protect and unprotect text. AccessTokenModel carries token values and an expiry, and
 * converts to and from JSON. ServerEndpointModel normalises a host prefix and then appends a
 * suffix, taking its fixed strings from StringLookup.Get.
 */
using System.Collections.Concurrent;

internal static partial class StringLookup
{
    private static LookupOptions options;
    private static short header;
    private static byte[] data;
    private static int offset;
    private static int count;
    private static byte[] buffer;
    private static BufferedStreamReader reader;
    private static ConcurrentDictionary<int, string> cache;
    private static int state;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static StringLookup()
    {
        int seed = -1312623007; int adjusted = 1895919804 + seed;
        // Runs once before any StringLookup member is used; it creates the shared cache and ORs
        // flag 16 into options.
        cache = new System.Collections.Concurrent.ConcurrentDictionary<int, string>(); options = ((LookupOptions)16) | options;
        offset += -~~-~-~-~(484665267 - seed - adjusted);
    }
    private sealed class BufferedStreamReader
    {
        private System.IO.Stream stream;
        private byte[] readBuffer;
        public BufferedStreamReader(System.IO.Stream source)
        {
            // Only keeps the source stream and a 4-byte working buffer; nothing is read here.
            stream = source; readBuffer = new byte[4];
        }
    }
}

namespace MiveRex
{
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.AspNetCore.DataProtection;

    public class DataProtectionService
    {
        private ServiceProvider serviceProvider;
        private DataProtectorWrapper dataProtectorWrapper;
        private readonly ServiceCollection serviceCollection = new global::Microsoft.Extensions.DependencyInjection.ServiceCollection();

        public DataProtectionService()
        {
            // Registration happens in the constructor so it precedes the first Services access;
            // services added to ServiceCollectionBuilder after the provider is built are not seen
            // by it.
            DataProtectionServiceCollectionExtensions.AddDataProtection(ServiceCollectionBuilder);
        }
        public ServiceProvider Services
        {
            get
            {
                // Built on first access and cached, so later calls return the same provider.
                return serviceProvider ?? (serviceProvider = ServiceCollectionContainerBuilderExtensions.BuildServiceProvider(ServiceCollectionBuilder));
            }
        }
        public ServiceCollection ServiceCollectionBuilder
        {
            get
            {
                return serviceCollection;
            }
        }

        public DataProtectorWrapper DataProtectorWrapper
        {
            get
            {
                // ActivatorUtilities fills the constructor's IDataProtectionProvider from
                // Services, which forces the provider build; the created wrapper is then reused.
                return dataProtectorWrapper ?? (dataProtectorWrapper = ActivatorUtilities.CreateInstance<global::MiveRex.DataProtectorWrapper>(Services));
            }
        }
    }

    public class DataProtectorWrapper
    {
        private readonly IDataProtectionProvider dataProtectionProvider;
        private IDataProtector dataProtector;
        private string purpose = StringLookup.Get(-1740293536);

        public DataProtectorWrapper(IDataProtectionProvider provider)
        {
            dataProtectionProvider = provider;
        }
        public string Purpose
        {
            get
            {
                return purpose;
            }
            set
            {
                // A new purpose only matters before GetProtector has cached a protector; after
                // that the cached one keeps the old purpose.
                purpose = value;
            }
        }

        private IDataProtector GetProtector()
        {
            // Text protected under one purpose cannot be unprotected by a protector made with a
            // different purpose.
            return dataProtector ?? (dataProtector = dataProtectionProvider.CreateProtector(Purpose));
        }
        public IDataProtector DataProtector
        {
            get
            {
                return GetProtector();
            }
        }

        public string Protect(string input)
        {
            return DataProtectionCommonExtensions.Protect(GetProtector(), input);
        }

        public string UnProtect(string input)
        {
            // Throws if the input was not produced under the same purpose and key ring.
            return DataProtectionCommonExtensions.Unprotect(GetProtector(), input);
        }
    }
}

namespace MiveRex.Models
{
    public class AccessTokenModel
    {
        private string accessToken;
        private System.DateTimeOffset accessTokenExpiry;
        private string refreshToken;
        public AccessTokenModel()
        {
        }
        public string AccessToken
        {
            get
            {
                return accessToken;
            }
            set
            {
                accessToken = value;
            }
        }

        public System.DateTimeOffset AccessTokenExpiry
        {
            get
            {
                return accessTokenExpiry;
            }
            set
            {
                accessTokenExpiry = value;
            }
        }

        public string RefreshToken
        {
            get
            {
                return refreshToken;
            }
            set
            {
                refreshToken = value;
            }
        }

        public bool IsTokenExpired
        {
            get
            {
                _ = AccessTokenExpiry;
                // The comparison is strict: an expiry equal to now still counts as valid, and the
                // default expiry (DateTimeOffset.MinValue) counts as expired.
                return AccessTokenExpiry < System.DateTimeOffset.UtcNow;
            }
        }

        public string ToJsonString()
        {
            // Null options mean default serializer settings; IsTokenExpired is written as well,
            // but it is ignored on read because it has no setter.
            return System.Text.Json.JsonSerializer.Serialize<AccessTokenModel>(
                this, (System.Text.Json.JsonSerializerOptions)null);
        }
        public static AccessTokenModel FromJsonString(string json)
        {
            // Throws on a null string and returns null for the JSON literal null.
            return System.Text.Json.JsonSerializer.Deserialize<AccessTokenModel>(
                json, (System.Text.Json.JsonSerializerOptions)null);
        }
    }
}

namespace MiveRex.Models
{
    public static class ServerEndpointModel
    {
        public static string ToAuthorityEndpoint(this string host)
        {
            return GetAuthorityEndpointFromServerHost(host);
        }

        public static string GetAuthorityEndpointFromServerHost(string serverHost)
        {
            return EnsureHttps(serverHost) + StringLookup.Get(-1740293508);
        }
        public static string EnsureHttps(string serverHost)
        {
            // A null serverHost throws here. There are three cases: a host that already has the
            // first prefix is returned unchanged, one with the second prefix has it swapped, and
            // one with neither gets the first prefix prepended.
            if (!serverHost.StartsWith(StringLookup.Get(-1740293555)))
            {
                if (!serverHost.StartsWith(StringLookup.Get(-1740293540)))
                {
                    return StringLookup.Get(-1740293555) + serverHost;
                }
                // Replace swaps every occurrence of the second prefix in the host, not only the
                // leading one.
                return serverHost.Replace(StringLookup.Get(-1740293540), StringLookup.Get(-1740293555));
            }
            return serverHost;
        }
    }
}
