using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.SystemUtilities.Extensions {
    public static class IEnumerableExtensions {
        /// <summary>
        /// Returns one delta per adjacent pair, so n values give n-1 deltas, and empty or
        /// single-value input gives an empty list. Example: 1, 4, 9 gives 3, 5.
        /// </summary>
        public static IEnumerable<double> GetDeltas(this IEnumerable<double> values) {
            if (values == null) {
                return null;
            }

            // NaN marks "no previous value yet". A NaN inside the input is treated the same way,
            // so the value after it starts a new run instead of producing a delta.
            var previous = double.NaN;
            var deltas = new List<double>();
            foreach (var d in values) {
                if (double.IsNaN(previous)) {
                    //skip
                    previous = d;
                }
                else {
                    deltas.Add(d - previous);
                    previous = d;
                }

            }

            // The list is built eagerly, so the source is enumerated exactly once, when this
            // method is called.
            return deltas;
        }

        /// <summary>
        /// Apply the predicate to all items.
        /// Returns true if the result of the predicate is false for all elements
        /// or if the collection is null or empty.
        /// </summary>
        /// <example>
        /// public void ExampleOfNone(IEnumerable&lt;Matrix&gt; matrices)
        /// {
        ///    bool coincident = matrices.None(p =&gt; p.Coincident);
        ///
        ///    // Equivalent to:
        ///    bool coincident = !matrices.Any(p =&gt; p.Coincident);
        /// }
        /// </example>
        /// <typeparam name="T">Type of item in the collection</typeparam>
        /// <param name="data">Collection of items to test</param>
        /// <param name="predicate">The predicate to test items on</param>
        /// <returns>True if no elements in data cause predicate to be true.  False if any elements cause predicate to be true</returns>
        public static bool None<T>(this IEnumerable<T> data, Func<T, bool> predicate) {
            // A null collection counts as having no matching items. The predicate is never called
            // here.
            if (data == null) {
                return true;
            }
            //Equivalent to If all events pass the predicate False, return true, else return false
            //      eg None pass the predicate is true, but 1 or more is false
            return data.All(a => !predicate(a));
        }

        /// <summary>
        /// Returns true if the collection is null or empty.  False if it has 1 or more elements.
        /// </summary>
        /// <example>
        /// public void ExampleOfNone(IEnumerable&lt;Matrix&gt; matrices)
        /// {
        ///    bool any = matrices.None();
        ///
        ///    // Equivalent to:
        ///    bool any = !matrices.Any();
        /// }
        /// </example>
        /// <typeparam name="T">Type of item in the collection</typeparam>
        /// <param name="data">Collection of items to test</param>
        /// <returns>True if the collection has no elements.  False if it has 1 or more elements</returns>
        public static bool None<T>(this IEnumerable<T> data) {
            if (data == null) {
                return true;
            }
            return !data.Any();
        }

        /// <summary>
        /// Returns true if both lists contain the same items.
        /// They can contain the same items in another order.
        /// </summary>
        /// <typeparam name="T">The Type of object in the list</typeparam>
        /// <param name="first">The 1st list to compare</param>
        /// <param name="second">The 2nd list to compare</param>
        /// <returns>True if the 2 lists have the same items.  False otherwise</returns>
        public static bool ContainsSameItemsAs<T>(this IEnumerable<T> first, IEnumerable<T> second) {
            // Except is set-based, so duplicates are ignored. For example {1,1,2} and {1,2,2}
            // compare as equal. A null on either side throws.
            IEnumerable<T> firstOnly = first.Except(second);
            IEnumerable<T> secondOnly = second.Except(first);
            return !firstOnly.Union(secondOnly).Any();
        }
    }
}
