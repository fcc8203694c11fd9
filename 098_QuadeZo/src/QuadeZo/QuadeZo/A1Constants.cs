// The A1's identifiers, used by LorvitorDeviceListener (in no part; written from its callers).
// ProductId: the id the /lorvitor /scan task (127) and 145's download dialog give an A1 ("TelmeTec.A1Device").
// VendorId / ModelId: the prefixes the listener matches in a WPD id's vendor part and in a UPnP description's
// manufacturer and model name; their real values are in no part, so these are the product's and the model's names.
namespace QuadeZo.QuadeZo
{
    internal static class A1Constants
    {
        internal const string VendorId = "Lorvitor";
        internal const string ModelId = "A1";
        internal const string ProductId = "TelmeTec.A1Device";
    }
}
