// Written from its callers: the extension forms that the dialogs call (text.LocaleIndependentDouble(),
// text.TryParseInvariant(out v), bytes.ToImage()), in the namespaces they import. The number parsing
// is DoubleUtils; an image resource is read as an image stream.
using System.Drawing;
using System.IO;

namespace Lorvitor.SystemUtilities
{
    public static class DoubleStringExtensions
    {
        public static double LocaleIndependentDouble(this string text) => DoubleUtils.LocaleIndependentDouble(text);

        public static bool TryParseInvariant(this string text, out double value) => DoubleUtils.TryParseInvariant(text, out value);
    }
}

namespace Lorvitor.SystemUtilities.Extensions
{
    public static class ImageBytesExtensions
    {
        public static Image ToImage(this byte[] bytes) => Image.FromStream(new MemoryStream(bytes));
    }
}
