/*
 * Keeps an ordered list of FileTemplate entries, each pairing a file name with a device file name
 * and, when built from a path, that source path. Adding by path takes the name from the path and
 * numbers the device name from the current count, so the first becomes Signal0.NRF and the next
 * Signal1.NRF.
 */
using System.Collections.Generic;
using System.IO;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Each file template has a custom name - device file name - and the original file name in the device
	/// </summary>
	public class FileTemplate
	{
		string _fileName;
		string _fileExportName;
		string _filePath;

		public FileTemplate(string filePath, int counter)
		{
			SetFileName(System.IO.Path.GetFileName(filePath));
			SetFileExportName(string.Format("Signal{0}.NRF", counter));
			SetPath(filePath);
		}

		/// <summary>
		/// Path stays null with this constructor.
		/// </summary>
		public FileTemplate(string fileName, string deviceFileName)
		{
			SetFileName(fileName);
			SetFileExportName(deviceFileName);
		}

		public string DeviceFileName
		{
			get { return _fileExportName; }
		}

		private void SetFileExportName(string value)
		{
			_fileExportName = value;
		}

		public string FileName
		{
			get { return _fileName; }
		}

		private void SetFileName(string value)
		{
			_fileName = value;
		}

		public string Path
		{
			get { return _filePath; }
		}

		private void SetPath(string value)
		{
			_filePath = value;
		}
	}

	public class FileTemplates : IEnumerable<FileTemplate>
	{
		private readonly List<FileTemplate> _templates = new List<FileTemplate>();

		/// <summary>
		/// ctor
		/// </summary>
		public FileTemplates()
		{ }


		public int Count
		{
			get { return _templates.Count; }
		}

		/// <summary>
		/// The counter is the count before adding, so templates added directly also advance it;
		/// e.g. after one explicit template the next path gets Signal1.NRF.
		/// </summary>
		public void Add(string file)
		{
			var template = new FileTemplate(file, _templates.Count);
			_templates.Add(template);
		}

		public void Add(FileTemplate file)
		{
			_templates.Add(file);
		}

		public void AddRange(IEnumerable<string> files)
		{
			foreach (var file in files)
			{
				Add(file);
			}
		}

		public void AddRange(IEnumerable<FileTemplate> files)
		{
			_templates.AddRange(files);
		}

		public void Clear()
		{
			_templates.Clear();
		}

		public IEnumerator<FileTemplate> GetEnumerator()
		{
			return _templates.GetEnumerator();
		}

		#region IEnumerable<FileTemplate> Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _templates.GetEnumerator();
		}

		#endregion
	}
}
