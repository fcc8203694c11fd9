// Helpers of the download devices, written from their callers.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace QuadeZo.QuadeZo.Common.fx
{
    /// <summary>Orders file names by the numbers in them as numbers ("2.NIF" before "10.NIF"), the rest as text.</summary>
    public class NumericalSorter : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            var a = Regex.Split(x ?? string.Empty, @"(\d+)");
            var b = Regex.Split(y ?? string.Empty, @"(\d+)");
            for (var i = 0; i < a.Length && i < b.Length; i++)
            {
                var c = i % 2 == 1 ? decimal.Parse(a[i]).CompareTo(decimal.Parse(b[i])) : string.Compare(a[i], b[i], StringComparison.OrdinalIgnoreCase);
                if (c != 0)
                    return c;
            }
            return a.Length.CompareTo(b.Length);
        }
    }

    public static class SignalSourceExtensions
    {
        /// <summary>An ExG channel's source: EXG1…EXG13, the unipolar inputs that are mapped to bipolar ones.</summary>
        public static bool IsExgSignalSource(this string source)
        {
            return source != null && source.StartsWith("EXG", StringComparison.OrdinalIgnoreCase);
        }
    }
}
