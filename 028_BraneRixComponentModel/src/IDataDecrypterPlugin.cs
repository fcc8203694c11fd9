/*
 * A plugin that builds decrypters from a vendor ID and an integer method.
 */
namespace BraneRix.ComponentModel
{
    public interface IDataDecrypterPlugin : IPlugin
    {
        IDataDecrypter CreateDataDecrypter(string vendorID, int method);
    }
}
