/*
 * Membership tests of a value against a params list of enum values, for enum or int input, plus
 * string-to-enum parsing that falls back to a supplied default.
 */
using System;
using System.Linq;

namespace Lorvitor.SystemUtilities.Extensions
{
    public static class EnumExtensions
    {
        public static bool In<TEnum>(this TEnum item, params TEnum[] items)
            where TEnum : struct, IComparable, IConvertible, IFormattable
        {
            if (items == null)
                return false;

            return items.Contains(item);
        }

        public static bool NotIn<TEnum>(this TEnum item, params TEnum[] items)
            where TEnum : struct, IComparable, IConvertible, IFormattable
        {
            // A null list makes both In and NotIn return false, so in that case NotIn is not the
            // negation of In.
            if (items == null)
                return false;

            return !item.In(items);
        }

        public static bool In<TEnum>(this int item, params TEnum[] items)
            where TEnum : struct, IComparable, IConvertible, IFormattable
        {
            if (items == null)
                return false;

            // Each enum value goes through Convert.ToInt32 first, so an int matches the member
            // with that underlying value; for example 2.In(DayOfWeek.Tuesday) is true.
            return items.Select(i => Convert.ToInt32(i)).ToList().Contains(item);
        }

        public static bool NotIn<TEnum>(this int item, params TEnum[] items)
            where TEnum : struct, IComparable, IConvertible, IFormattable
        {
            if (items == null)
                return false;

            return !item.In(items);
        }

        public static TEnum TryParseOrDefault<TEnum>(
            this string value,
            TEnum defaultValue,
            bool ignoreCase = true)
            where TEnum : struct, Enum
        {
            // Enum.TryParse also accepts numeric strings, even ones no member defines, and returns
            // that value; a null or unparsable string yields defaultValue.
            return !Enum.TryParse(value, ignoreCase, out TEnum result)
                ? defaultValue
                : result;
        }
    }
}
