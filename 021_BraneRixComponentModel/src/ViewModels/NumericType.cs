/*
 * Integer has the value zero, so it is the default.
 */
namespace BraneRix.ComponentModel.ViewModels
{
    public enum NumericType
    {
        Integer,
        Floating
    }
}
