/*
 * Integer or floating kind, with Double and FractionalNumber as aliases of Floating.
 */
namespace Lorvitor.ApplicationModel.ViewModels
{
    public enum NumericType
    {
        Integer,
        Floating,
        Double = Floating, FractionalNumber = Floating
    }
}
