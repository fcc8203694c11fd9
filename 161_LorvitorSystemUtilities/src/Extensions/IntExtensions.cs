/*
 * Default(0, 5) gives 5 and Default(3, 5) gives 3, because only zero counts as unset.
 */
namespace Lorvitor.SystemUtilities.Extensions {
    public static class IntExtensions {
        public static int Default(this int i, int defaultValue) {
            if (i == 0) {
                return defaultValue;
            }

            return i;
        }
    }
}
