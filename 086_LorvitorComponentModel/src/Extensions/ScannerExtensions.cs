/*
 * Scans a folder and looks in subdirectories only when the folder itself gives no results.
 */
using System.Collections.Generic;
using System.IO;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class ScannerExtensions
    {
        public static IScanResult[] ScanRecursive(this IScanner scanner, string path)
        {
            var results = new List<IScanResult>();
            results.AddRange(scanner.ScanPath(path));
            if (results.Count == 0)
            {
                // Each branch stops at the first level that gives results, so deeper folders under
                // a match are never scanned. Directory.GetDirectories throws if the path does not
                // exist.
                foreach (var directory in Directory.GetDirectories(path))
                    results.AddRange(ScanRecursive(scanner, directory));
            }

            return results.ToArray();
        }
    }
}
