/*
 * Fetches the root certificate from a TxLink2 device at a given IP address and adds it to the
 * machine's trusted root store. Execute rejects the call when no IP is set or the user is not an
 * administrator, in that order, before any request is made to the device.
 */
using Lorvitor.ApplicationModel;
using QuadeZo.ResMedTxLink2Communication;
using Lorvitor.ComponentModel;
using SystemUtilitiesFW;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorDownloadTxLinkCertificate : LorvitorCommandLineTask
    {
        public override string Name { get { return "Add TxLink Certificate to Trusted certificates"; } }
        public override string Description { get { return "Add TxLink Certificate to Trusted certificates"; } }
        public override string[] Usages
        {
            get
            {
                return new string[] { "/txlinkaddrootcert /ipaddress <ip_address>" };
            }
        }
        public override string[] UsageExamples
        {
            get
            {
                return new string[] { @"/txlinkaddrootcert /ipaddress 192.168.101.132" };
            }
        }

        override protected async Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (string.IsNullOrWhiteSpace(context.Settings.IpAddress))
            {
                return context.WriteErrorAndReturn(0, "Ip Address of a TxLink2 device must be provided");
            }

            if (!IdentityUtilities.IsAnAdmin())
            {
                return context.WriteErrorAndReturn(0, "User must be in administrator group");
            }
            
            // The certificate is fetched first and then installed. Neither call is wrapped, so any
            // exception from the device request or the store update propagates out of Execute and
            // the success message is not written.
            CertificateUtilities.AddCertificateToRootStore(await ResMedTxLink2Communication.GetTxLink2RootCertificateAsync(context.Settings.IpAddress));
            context.WriteToConsole("Certificate Added");
            return true;
        }
    }
}
