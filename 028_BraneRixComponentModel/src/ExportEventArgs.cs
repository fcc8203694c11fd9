/*
 * Event data for an export, built with either a path or a progress value, so the other field keeps
 * its default. Handlers can set Cancel and Progress.
 */
using System;

namespace BraneRix.ComponentModel
{
	public sealed class ExportEventArgs : EventArgs
	{
		private string _path;
		private double _progress;
		private bool _cancel;

		public ExportEventArgs(string path)
		{
			_path = path;
		}

		public ExportEventArgs(double progress)
		{
			_progress = progress;
		}

		public string Path
		{
			get { return _path; }
		}

		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}

		public double Progress
		{
			get { return _progress; }
			set { _progress = value; }
		}
	}
}
