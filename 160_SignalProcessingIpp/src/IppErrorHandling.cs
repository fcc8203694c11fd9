/*
 * Turns a nonzero native status into an exception and a null reference into ArgumentNullException.
 */
using System;

namespace SignalProcessingIpp {
    internal static class IppErrorHandling {
        public static readonly ValueTuple Unit = ValueTuple.Create();

        /// <summary>
        /// Any nonzero code throws. Returning Unit lets the guard end an expression.
        /// </summary>
        public static ValueTuple ErrorGuard(this int errorCode) {
            return errorCode != 0 ? throw new Exception($"IPPS error {errorCode}") : Unit;
        }

        public static T NullGuard<T>(this T o) where T : class {
            return o ?? throw new ArgumentNullException();
        }
    }
}
