/*
 * Anything exposing a PropertyBag that can be both read and replaced.
 */
namespace BraneRix.ComponentModel
{
    public interface IPropertyBagProvider
    {
        PropertyBag Properties { get; set; }
    }
}
