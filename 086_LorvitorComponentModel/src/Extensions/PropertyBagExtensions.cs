/*
 * Typed getters that return the caller's default when the key is missing or, for bool, int and
 * double, when the stored value is not of that type.
 */
namespace Lorvitor.ComponentModel.Extensions
{
    public static class PropertyBagExtensions
    {
        public static string GetString(this PropertyBag properties, string key, string defaultValue = null)
        {
            // A value that exists but is not a string gives null, not defaultValue.
            return properties.ValueExists(key) ? properties[key] as string : defaultValue;
        }

        public static bool GetBool(this PropertyBag properties, string key, bool defaultValue = false)
        {
            return properties.ValueExists(key, typeof(bool)) ? (bool) properties[key] : defaultValue;
        }

        public static int GetInt(this PropertyBag properties, string key, int defaultValue = 0)
        {
            return properties.ValueExists(key, typeof(int)) ? (int)properties[key] : defaultValue;
        }

        public static double GetDouble(this PropertyBag properties, string key, double defaultValue)
        {
            return properties.ValueExists(key, typeof(double)) ? (double)properties[key] : defaultValue;
        }
    }
}
