namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Used for communicating with devices that are able to use the Lorvitor CA to seal their communication
    /// </summary>
    public interface ICertificateDevice
    {
        /// <summary>
        /// Tries to access the webserver port of a device and install the locally stored CA certificate, if that fails the locally stored CA certificate is installed on the device instead.
        /// </summary>
        Either<System.Exception, string> InstallCertificate(string deviceIpAddress);
    }

    /// <summary>
    /// Encodes the result of InstallCertificate.
    /// </summary>
    public enum InstallCertificateResult
    {
        /// <summary>
        /// The certificate was successfully installed on the device.
        /// </summary>
        Installed,
        /// <summary>
        /// The certificate was installed on us. The user will have to wait until it is accepted by the device before initting the connection.
        /// </summary>
        Requested,
        /// <summary>
        /// The certificate request was rejected as it would override a custom certificate on the device.
        /// </summary>
        Rejected
    }
}
