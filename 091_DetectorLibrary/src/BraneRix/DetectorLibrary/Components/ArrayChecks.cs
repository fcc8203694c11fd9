namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// The array tests the locators and calculators make before they read samples.
    /// </summary>
    internal static class ArrayChecks
    {
        /// <summary>True for an array that is not null and holds at least one element.</summary>
        public static bool IsNotNullOrEmpty<T>(T[] array) => array != null && array.Length > 0;

        /// <summary>Same as IsNotNullOrEmpty.</summary>
        public static bool HasElements<T>(T[] array) => IsNotNullOrEmpty(array);
    }
}
