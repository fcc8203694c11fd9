/*
 * Checks that text protected through the service's wrapper round-trips under its own purpose and
 * fails under another. It also checks how a tenant discovery address is built from a login
 * address.
 */
using Xunit;
using ZenlaTia;
using ZenlaTia.Models;

namespace Tests
{
    public class DataProtectionTests
    {
        [Fact]
        public void Protected_text_unprotects_only_under_its_purpose()
        {
            var service = new DataProtectionService();
            var wrapper = service.DataProtectorWrapper;
            string secret = wrapper.Protect("token-123");

            Assert.NotEqual("token-123", secret);
            Assert.Equal("token-123", wrapper.UnProtect(secret));

            // This second wrapper uses the same provider under Purpose "other". Data protection
            // keeps purposes apart, so unprotecting the first wrapper's output must throw.
            var other = new DataProtectorWrapper(service.Services.GetService(typeof(Microsoft.AspNetCore.DataProtection.IDataProtectionProvider)) as Microsoft.AspNetCore.DataProtection.IDataProtectionProvider) { Purpose = "other" };
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => other.UnProtect(secret));
        }

        [Fact]
        public void Tenant_discovery_document_is_built_from_the_host_and_provider()
        {
            // The scheme becomes https and the host is kept. The /connect path is dropped, and the
            // provider query value becomes the last segment after the OpenID discovery path.
            Assert.Equal("https://login.test/.well-known/openid-configuration/acme",
                "http://login.test/connect?provider=acme".ToTenantDiscoveryDocument());
        }
    }
}
