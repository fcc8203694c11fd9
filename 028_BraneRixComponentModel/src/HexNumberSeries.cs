/*
 * Builds a dash-separated series of hex segments ending in a checksum, and parses such text back.
 * Segments come from Add, either as raw text or as a long in lowercase hex; ToString joins them
 * and appends CheckSumSignature, and ParseFrom accepts text only when its last part equals the
 * checksum of the parts before it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Converts large numbers like Usernames, and GroupIDs into Hex encoded string.
    /// 
    /// Used to allow anonymization of users and group.
    /// </summary>
    public class HexNumberSeries
    {
        #region Public Interface

        public HexNumberSeries()
        {
            _segments = new List<string>();
        }

        /// <summary>
        /// Returns null for text without a dash, a checksum mismatch, or any exception, such as a
        /// null argument or a non-hex digit thrown while summing.
        /// </summary>
        public static HexNumberSeries ParseFrom(string content)
        {
            try
            {
                var split = content.Trim().Split('-');
                if (split.Length <= 1) return null;
                var signature = new HexNumberSeries();
                for (var i = 0; i < split.Length - 1; i++)
                    signature.Add(split[i]);
                // The comparison is case-sensitive and the checksum is lowercase, so an uppercase
                // checksum is rejected.
                return signature.CheckSumSignature != split[split.Length - 1] ? null : signature;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string this[int index]
        {
            get { return _segments[index]; }
        }

        public override string ToString()
        {
            var ret = new StringBuilder();
            foreach (var n in _segments)
            {
                if (ret.Length > 0) ret.Append('-');
                ret.Append(n);
            }
            ret.Append('-');
            ret.Append(CheckSumSignature);
            return ret.ToString();
        }

        public void Add(string hex)
        {
            _segments.Add(hex);
        }

        public void Add(long number)
        {
            // A negative number formats as its 16-digit two's-complement form.
            _segments.Add(number.ToString("x"));
        }
        /// <summary>
        /// Sums every hex digit of every segment: for "ff" and "10" that is 15+15+1+0 = 31, written
        /// "1f", so ToString gives "ff-10-1f". A zero sum gives an empty checksum.
        /// </summary>
        public string CheckSumSignature
        {
            get
            {
                int sum = 0;
                for (var j = 0; j < _segments.Count; j++)
                {
                    for (var i = 0; i < _segments[j].Length; i++)
                        sum += int.Parse(_segments[j][i].ToString(), NumberStyles.HexNumber);
                }
                return sum != 0 ? sum.ToString("x") : string.Empty;
            }
        }
        #endregion

        #region Implementation

        private readonly List<string> _segments;


        #endregion
    }
}
