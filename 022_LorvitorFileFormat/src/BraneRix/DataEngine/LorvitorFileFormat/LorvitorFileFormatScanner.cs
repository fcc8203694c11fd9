/*
 * Scans a folder for recordings and returns scan results, one per dataset found. It gathers
 * candidate header files by three extensions. When any of them has one of the two extensions
 * checked by Is2DigitLorvitor and the first file reads as a Lorvitor file, it groups the files by
 * dataset name and returns at once. Otherwise, and also when that grouped path throws, it adds one
 * result holding every file that matches another search pattern, with the location "unknown".
 * Dispose releases the license.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using BraneRix.ComponentModel;
using BraneRix.Licensing;
using System.Linq;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
	[LicenseProvider (typeof(BasicLicenseProvider))]
	[PluginComponent(typeof(JaltaLia))]
	public class LorvitorFileFormatScanner : IScanner, IDisposable
	{
		License license = null;

		public LorvitorFileFormatScanner ()
		{
		}

		#region IScanner implementation

		public IScanResult[] ScanPath (string path)
		{
			List<IScanResult> result = new List<IScanResult> ();
			List<string> files = new List<string> ();
			files.AddRange (path.FindFiles (".lorvitor2"));
			files.AddRange (path.FindFiles (".nhdr"));
			files.AddRange (path.FindFiles (".n2hdr"));
			// The grouped path is taken only when at least one file has one of the two extensions
			// tested in Is2DigitLorvitor; otherwise the fallback search below runs.
			if (files.Count > 0 && Is2DigitLorvitor (files)) {
				BinaryReader reader = null;
				try {
					// Only the first collected file is checked, whatever its extension; the
					// finally block closes its reader on every path.
					reader = files[0].GetFileReader();
					if (LorvitorFileReader.IsLorvitorFile(reader)) {
						SortedList<string, List<string>> found = FilesByDataset (files.ToArray ());
						if (found.Count > 0) {
							foreach (KeyValuePair<string, List<string>> pair in found) {
								// Multi-file datasets also receive every *.data* file in the
								// folder, so each of them gets the same data files; a single-file
								// dataset gets only its own file.
								if (pair.Value.Count > 1) {
									pair.Value.AddRange (Directory.GetFiles (path, "*.data*"));
									LorvitorScanResult scanResult = new LorvitorScanResult (pair.Value.ToArray (), new RecordingLocation (path, pair.Key));
									result.Add (scanResult);
								} else if (pair.Value.Count == 1) { 
									LorvitorScanResult scanResult = new LorvitorScanResult (pair.Value.ToArray (), new RecordingLocation (path, pair.Key));
									result.Add (scanResult);
								}
							}
						}
						// Returns even when no dataset was built, so the fallback search is
						// skipped whenever the first file is recognised.
						return result.ToArray ();
					} else {
						files.Clear ();
					}
				} catch {
				//supress
				} finally {
					if (reader != null) {
						reader.Close ();
					}
				}
			}
			// Reached when the grouped path was not taken, when the first file was not recognised,
			// or after an exception was swallowed.
			files.Clear ();

			files.AddRange (Directory.GetFiles (path, EmbeddedStrings.Lookup (1315342159)));
			if (files.Count > 0) {
				LorvitorScanResult scanResult = new LorvitorScanResult (files.ToArray (), new RecordingLocation (path, "unknown"));
				result.Add (scanResult);
			}
			return result.ToArray ();
		}

		private bool Is2DigitLorvitor (List<string> files)
		{
			foreach (string file in files) {
				if (String.Compare (Path.GetExtension (file), EmbeddedStrings.Lookup (1315342268), StringComparison.CurrentCultureIgnoreCase) == 0 ||
					String.Compare (Path.GetExtension (file), EmbeddedStrings.Lookup (1315342132), StringComparison.CurrentCultureIgnoreCase) == 0) {
					return true;
				}
			}
			return false;
		}

		#endregion

		#region IDisposable implementation

		public void Dispose ()
		{
			// Releases the license at most once; later calls find null and return.
			if (license == null)
				return;

			license.Dispose ();
			license = null;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Groups paths by the file name part before a trailing "-number": "rec-1.nhdr" and
		/// "rec-2.n2hdr" share the key "rec". A name without such a suffix, such as "rec-a" or
		/// "-5", is keyed by its full path and stays alone. SortedList keeps the keys ordered, and
		/// that order becomes the order of the scan results.
		/// </summary>
		private static SortedList<string, List<string>> FilesByDataset (string[] files)
		{
			SortedList<string, List<string>> answer = new SortedList<string, List<string>> ();

			foreach (string path in files) {
				string fn = Path.GetFileNameWithoutExtension (path);
				int dashIndex = fn.LastIndexOf ("-");
				if (dashIndex > 0) {
					int test;
					if (int.TryParse (fn.Substring (dashIndex + 1), out test)) {
						string key = fn.Substring (0, dashIndex);
						if (answer.ContainsKey (key)) {
							answer [key].Add (path);
						} else {
							List<string> l = new List<string> ();
							l.Add (path);
							answer.Add (key, l);
						}
					} else {
						List<string> l = new List<string> ();
						l.Add (path);
						answer.Add (path, l);
					}
				} else {
					List<string> l = new List<string> ();
					l.Add (path);
					answer.Add (path, l);
				}
			}

			return answer;
		}

		#endregion

	}
}
