using System.Security.Cryptography.X509Certificates;

namespace SystemUtilitiesFW
{
    /// <summary>
    /// The machine's certificate stores. Written for this build (the class came with no part) from its built caller (127's
    /// /txlinkaddrootcert task): only the member it calls.
    /// </summary>
    public static class CertificateUtilities
    {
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
