/*
 * Scans a path and descends into its subdirectories only when the path itself gives no results, so
 * each branch stops at the first level that yields any. The results are flattened in the order
 * GetDirectories returns.
 */
using System.Collections.Generic;
using System.IO;

namespace BraneRix.ComponentModel
{
	public static class ScannerExtensions
	{
		public static IScanResult[] ScanRecursive(this IScanner scanner, string path)
		{
			List<IScanResult> list = new List<IScanResult>();
			list.AddRange(scanner.ScanPath(path));
			if (list.Count == 0)
			{
				string[] directories = Directory.GetDirectories(path);
				for (int i = 0; i < directories.Length; i++)
				{
					string path2 = directories[i];
					list.AddRange(ScannerExtensions.ScanRecursive(scanner, path2));
				}
			}
			return list.ToArray();
		}
	}
}
