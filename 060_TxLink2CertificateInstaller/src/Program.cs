/*
 * Fetches the device root certificate from the IP in the first argument and adds it to the root
 * store; success exits 0, while any failed check or exception prints a message and exits 1.
 */
using QuadeZo.ResMedTxLink2Communication;
using SystemUtilitiesFW;
using System;
using System.Threading.Tasks;

namespace TxLink2CertificateInstaller
{
    internal static class Program
    {
        public static async Task Main(string[] args)
        {
            if (args.Length == 0)
            {
                PrintAndExitWithErrorCode("Ip Address not provided");
            }

            // Reached only with an argument present, because the helper ends the process instead
            // of returning.
            var ipAddress = args[0];
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                PrintAndExitWithErrorCode("Ip Address of a TxLink2 device must be provided");
            }

            // Checked before contacting the device, so non-admins fail without a network call.
            if (!IdentityUtilities.IsAnAdmin())
            {
                PrintAndExitWithErrorCode("User must be in administrator group");
            }

            try
            {
                var certificate = await ResMedTxLink2Communication.GetTxLink2RootCertificateAsync(ipAddress);
                CertificateUtilities.AddCertificateToRootStore(certificate);
                Console.WriteLine("Certificate Added");
                Environment.Exit(0);
            }
            catch (Exception e)
            {
                PrintAndExitWithErrorCode(e.Message);
            }
        }

        private static void PrintAndExitWithErrorCode(string message)
        {
            Console.WriteLine(message);
            Environment.Exit(1);
        }
    }
}
