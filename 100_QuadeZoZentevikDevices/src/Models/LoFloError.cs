/*
 * Describes one device error condition. It records where the error is found, as a Dpi and a byte
 * index ByteNr, and holds a predicate that tells whether a byte shows the error, plus a type,
 * title and message. The two factory methods build the common predicate shapes.
 */
using System;

namespace QuadeZo.ZentevikDevices.Models {
    public class LoFloError {
        public readonly int Dpi;
        public readonly int ByteNr;
        public readonly Func<byte, bool> ByteSetFunc;
        private readonly LoFloConstants.ErrorType errorType;
        private readonly string title;
        private readonly string message;

        public LoFloError(int dpi, int byteNr, Func<byte, bool> byteSetFunc, LoFloConstants.ErrorType errorType, string title, string message) {
            Dpi = dpi;
            ByteNr = byteNr;
            ByteSetFunc = byteSetFunc;
            this.errorType = errorType;
            this.title = title;
            this.message = message;
        }

        public LoFloConstants.ErrorType ErrorType => errorType;

        public string Title => title;

        public string Message => message;

        public override string ToString() {
            return Title + ": " + Message;
        }

        /// <summary>
        /// Compares position, type and text only. ByteSetFunc is not compared.
        /// </summary>
        public bool Matches(LoFloError other) {
            return other.Dpi == Dpi && other.ByteNr == ByteNr && other.ErrorType == ErrorType && other.Title == Title && other.Message == Message;
        }

        #region factory methods
        /// <summary>
        /// Uses Dpi 1 and byte 4, and needs all bits of value set. With value 0x06, byte 0x04 gives
        /// false and byte 0x0E gives true.
        /// </summary>
        public static LoFloError Prioritized(int value, LoFloConstants.ErrorType type, string title, string message) {
            return new LoFloError(
                1, 
                4, 
                by => (by & value) == value, 
                type, 
                title, 
                message
            );
        }

        /// <summary>
        /// Uses Dpi 7 and matches when any one entry of bitsToCheck is fully set. With bits {1, 4},
        /// byte 0x04 matches. An empty array never matches.
        /// </summary>
        public static LoFloError Hardware(int byteNr, int[] bitsToCheck, string title, string message) {
            return new LoFloError(
                7,
                byteNr,
                by => {
                    foreach (var bit in bitsToCheck) {
                        if ((by & bit) == bit) {
                            return true;
                        }
                    }

                    return false;
                },
                LoFloConstants.ErrorType.Hardware,
                title,
                message
            );
        }
        #endregion
    }
}
