// The A1's identifiers, written from LorvitorDeviceListener's use.
namespace QuadeZo.QuadeZo
{
    internal static class A1Constants
    {
        internal const string VendorId = "Lorvitor";
        internal const string ModelId = "A1";
        internal const string ProductId = "TelmeTec.A1Device";
    }
}
