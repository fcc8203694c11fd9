/*
 * Treats a folder as one EBM recording when it holds at least one file matching the Brarovan
 * filter, returning a single EBMScanResult or an empty array.
 */
using Lorvitor.ComponentModel;
using System.Collections.Generic;
using System.IO;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	public class EBMScanner : IScanner
	{
		public EBMScanner()
		{

		}

		#region IScanner Members

		public IScanResult[] ScanPath(string path)
		{
			List<IScanResult> result = new List<IScanResult>();
			if(System.IO.Directory.GetFiles(path, BrarovanRecordingStorage.FileFilter).Length > 0) {
				result.Add(new EBMScanResult(new RecordingStorage(path)));
			}
			return result.ToArray();
		}

		#endregion
	}
}
