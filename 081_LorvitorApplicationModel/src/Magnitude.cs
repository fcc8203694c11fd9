/*
 * Orders unit prefixes as signed steps from None at 0, Pico at -4 up to Tera at 4, with lowercase
 * and other aliases sharing those values. COUNT is 5, one past Tera.
 */
namespace Lorvitor.ApplicationModel
{
    public enum Magnitude
    {
        Pico = -4,
        Nano = -3,
        Micro = -2,
        Milli = -1,
        None = 0,
        One = None,
        pico = Pico, nano = Nano, micro = Micro, milli = Milli, NONE = None, kilo = Kilo, mega = Mega, giga = Giga, tera = Tera, COUNT = 5,
        Kilo = 1,
        Mega = 2,
        Giga = 3,
        Tera = 4
    }
}
