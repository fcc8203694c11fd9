namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Describes the certificate status for a connected device.
    /// </summary>
    public enum CertificateStatus
    {
        /// <summary>
        /// No certificate required. No action required.
        /// </summary>
        NotRequired,
        
        /// <summary>
        /// Certificate is required but hasn't been found yet.
        /// </summary>
        RequiredMissing,
        
        /// <summary>
        /// A valid certificate has been found for the current device.
        /// </summary>
        Installed
    }
}
