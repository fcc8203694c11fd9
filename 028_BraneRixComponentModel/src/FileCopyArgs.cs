/*
 * Data for one FileCopy progress event: percent done across the batch, the source file path, and a
 * Cancel flag a handler sets to stop the copy.
 */
using System;

namespace BraneRix.ComponentModel
{
	public class FileCopyArgs : EventArgs
	{
		double _progress;
		bool _cancel;
		string _fileName;

		public FileCopyArgs(double progress, string fileName)
		{
			_progress = progress;
			_fileName = fileName;
		}

		public double Progress
		{
			get { return _progress; }
		}

		public string FileName
		{
			get { return _fileName; }
		}

		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}
}
