namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// Stand-in for the USB-media ejector the /eject task calls (EjectUSBMedia: in no part; it ejects a Windows volume through
    /// the device APIs). A plain stand-in: it finds no device, so Eject returns false.
    /// </summary>
    internal class EjectUSBMedia
    {
        public EjectUSBMedia(string devicePath) { }

        public bool Eject() => false;
    }
}
