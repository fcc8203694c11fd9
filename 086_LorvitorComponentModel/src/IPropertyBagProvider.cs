/*
 * Any object that exposes a settable PropertyBag of properties.
 */
namespace Lorvitor.ComponentModel
{
    public interface IPropertyBagProvider
    {
        PropertyBag Properties
        {
            get;
            set;
        }
    }
}
