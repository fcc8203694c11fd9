/*
 * Base type for converters that turn a raw text field into a typed value and back, identified by a
 * stable ID and shown to users by a localized Label.
 */
namespace BraneRix.VLINKInterface
{
    abstract class VLinkDataConverter
    {
        public abstract string Label { get; }
        public abstract string ID { get; }
        public abstract object ConvertFrom(string data);
        public abstract string ConvertTo(object value);
    }
}
