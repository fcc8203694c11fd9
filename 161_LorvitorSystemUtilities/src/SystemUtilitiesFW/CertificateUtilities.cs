using System.Security.Cryptography.X509Certificates;

namespace SystemUtilitiesFW
{
    /// <summary>
    /// The machine's certificate stores, written from its callers (the /txlinkaddrootcert task, the installer, the
    /// TxLink page): only the members they call.
    /// </summary>
    public static class CertificateUtilities
    {
        /// <summary>
        /// Whether the local machine's trusted root store holds a certificate whose subject names the text (TxLink
        /// page asks with a query "name=1"; the name before '=' is looked for).
        /// </summary>
        public static bool CertificateExists(string query)
        {
            var name = query.Split('=')[0];
            using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (var certificate in store.Certificates)
                    if (certificate.Subject.IndexOf(name, System.StringComparison.OrdinalIgnoreCase) >= 0)
                        return true;
            }
            return false;
        }

        /// <summary>Adds the certificate (its raw bytes) to the local machine's trusted root store.</summary>
        public static void AddCertificateToRootStore(byte[] certificate)
        {
            using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(new X509Certificate2(certificate));
            }
        }
    }
}
