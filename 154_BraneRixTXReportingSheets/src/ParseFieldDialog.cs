/*
 * Lists the document's application fields that LorvitorField rejects, and lets the user resolve
 * them from macros found in a chosen Word report. Macros are read by unpacking an embedded tool
 * into the user's Documents folder, running OfficeScanner.exe on a copy of the report, and keeping
 * only the lines of its Module1 that mention Format or ESStatInfoUtils_. A listed row whose text
 * is quoted in a macro line is relabelled with the value after that line's '='. The resolve button
 * imports such values into the fields themselves. On OK, each field still rejected is replaced by
 * a '?'.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.TXReportingSheets.Properties;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
	public partial class ParseFieldDialog : Form
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(ParseFieldDialog));

		/// <summary>
		/// The document whose ApplicationFields are listed, imported into and pruned; it is
		/// released on Dispose so the dialog keeps no reference to it afterwards.
		/// </summary>
		private ServerTextControl _textControl;
		/// <summary>
		/// Static, so every dialog shares one list. The constructor and choosing a file through the
		/// link always read the report again.
		/// </summary>
		private static List<string> _macroLines;
		/// <summary>
		/// The report the macros come from, set by the constructor or by the link; the resolve
		/// button reads it only when no macro list is held.
		/// </summary>
		private string _selectedFile;
		private readonly IParameters _parameters;

		/// <summary>
		/// Order matters: controls must exist before SetupFieldsView fills the list, and the list
		/// must be filled before UpdateListViewWithVBA relabels its rows. With a null or empty
		/// fileName, no macros are read and the resolve button keeps its designer state.
		/// </summary>
		public ParseFieldDialog(ServerTextControl textControl, string fileName, IParameters parameters)
		{
			_selectedFile = fileName;
			_textControl = textControl;
			_parameters = parameters;

			InitializeComponent();
			SetupFieldsView();

			if (string.IsNullOrEmpty(_selectedFile) == false)
			{
				_macroLines = ReadSomnoMacrosFromReport(_selectedFile);

				_sourceDocumentLink.Text = Path.GetFileName(_selectedFile);
				_resolveUnknownFieldsButton.Enabled = true;

				UpdateListViewWithVBA();
			}

			Disposed += OnDisposed;
		}

		/// <summary>
		/// Drops the document reference once the form is disposed.
		/// </summary>
		private void OnDisposed(object sender, EventArgs e)
		{
			_textControl = null;
		}

		/// <summary>
		/// Macros are read only if none are held. Values are then imported into every field whose
		/// first parameter is quoted in a macro line. The list is rebuilt so it shows only the
		/// fields LorvitorField still rejects, labelled again by their Definition.
		/// </summary>
		private void ResolveFieldsButtonClick(object sender, EventArgs e)
		{
			if (_macroLines == null)
			{
				_macroLines = ReadSomnoMacrosFromReport(_selectedFile);
			}

			TryToParseExternalFields();
			SetupFieldsView();
		}

		private void SetupFieldsView()
		{
			// Setup fields view
			_itemsListView.BeginUpdate();
			_itemsListView.Items.Clear();

			// Only fields that LorvitorField rejects are listed, one row per field, under its
			// Definition.
			foreach (ApplicationField field in _textControl.ApplicationFields)
			{
				LorvitorField nField = new LorvitorField((ApplicationField) field);
				if (nField.IsValidField == false)
				{
					var viewItem=new ListViewItem(nField.Definition);
					_itemsListView.Items.Add(viewItem);
				}
			}
			_itemsListView.EndUpdate();
		}

		/// <summary>
		/// Rejected fields are gathered first and removed in a second loop, so the field collection
		/// is not changed while it is being enumerated.
		/// </summary>
		private void OnOkButtonClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;

			List<ApplicationField> invalidFields = new List<ApplicationField>();

			TextFieldCollectionBase.TextFieldEnumerator fieldEnumerator = (TextFieldCollectionBase.TextFieldEnumerator)_textControl.ApplicationFields.GetEnumerator();
			while (fieldEnumerator.MoveNext())
			{
				ApplicationField field = (ApplicationField) fieldEnumerator.Current;
				LorvitorField iField = new LorvitorField(field);
				if (iField.IsValidField == false)
				{
					invalidFields.Add(field);
				}
			}
			foreach(ApplicationField field in invalidFields)
			{
				// The caret moves to the field's start, the field is removed, and a '?' is written
				// there as a visible mark.
				_textControl.InputPosition = new InputPosition(field.Start);
				_textControl.ApplicationFields.Remove(field);
				_textControl.Selection.Text = "?";
			}

			Close();
		}

		/// <summary>
		/// Cancelling the file dialog leaves the selected file, the macro list and the list rows
		/// unchanged.
		/// </summary>
		private void SelectSomnoReport()
		{
			OpenFileDialog openFile = new OpenFileDialog();
			openFile.Title = Strings.BrowseForSomnologicaWordReports;
			openFile.InitialDirectory = "c:\\";
			openFile.Filter = Strings.ReportFilesFilter;
			// FilterIndex is 1-based, so the second entry of ReportFilesFilter is preselected.
			openFile.FilterIndex = 2;
			openFile.RestoreDirectory = true;

			if (openFile.ShowDialog() == DialogResult.OK)
			{
				_selectedFile = openFile.FileName;
				_sourceDocumentLink.Text = Path.GetFileName(_selectedFile);
				_resolveUnknownFieldsButton.Enabled = true;

				_macroLines = ReadSomnoMacrosFromReport(_selectedFile);

				UpdateListViewWithVBA();
			}

		}

		/// <summary>
		/// Each field is matched by its first parameter in quotes, and PerformImport gets the
		/// trimmed text after the first '='. A field with no matching line, or whose line has no
		/// '=', is left as it is.
		/// </summary>
		private void TryToParseExternalFields()
		{
			TextFieldCollectionBase.TextFieldEnumerator fieldEnumerator = (TextFieldCollectionBase.TextFieldEnumerator)_textControl.ApplicationFields.GetEnumerator();
			while (fieldEnumerator.MoveNext())
			{
				ApplicationField field = (ApplicationField) fieldEnumerator.Current;

				string vbaLine = FindVBALine(_macroLines, field.Parameters[0]);
				if (vbaLine.HasContent())
				{
					int valPos = vbaLine.IndexOf("=");
					if (valPos != -1)
					{
						vbaLine = vbaLine.Substring(valPos + 1).Trim();
						LorvitorField.PerformImport(field, vbaLine, _parameters);
					}
				}
			}
		}
		/// <summary>
		/// Example: a row AHI and the line Fields("AHI") = Format(somno.AHI, "0.0") give the row
		/// text Format(AHI, "0.0"). The text after the first '=' is trimmed, and every somno. and
		/// remLogicStats. in it is dropped.
		/// </summary>
		private void UpdateListViewWithVBA()
		{
			foreach (var item in _itemsListView.Items.Cast<ListViewItem>())
			{
				string vbaLine = FindVBALine(_macroLines,item.Text);
				if (vbaLine.HasContent())
				{
					int valPos = vbaLine.IndexOf("=");
					if (valPos != -1)
					{
						vbaLine = vbaLine.Substring(valPos + 1).Trim();
						vbaLine = vbaLine.Replace("somno.", "");
						vbaLine = vbaLine.Replace("remLogicStats.", "");
						item.Text = vbaLine;
					}
				}
			}
		}


		/// <summary>
		/// Returns a list instead of throwing: any failure, such as a Module1 the scanner did not
		/// write, is logged, and whatever was read so far is returned, possibly nothing.
		/// </summary>
		public List<string> ReadSomnoMacrosFromReport(string path)
		{
			var result = new List<string>();
			try
			{
				string macroToolLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Lorvitor Word Macro Extractor");
				string outputZipFile = Path.Combine(macroToolLocation, "output.zip");

				// The folder's existence alone decides the unpacking, so the tool is unpacked only
				// when this folder is first missing.
				if (!Directory.Exists(macroToolLocation))
				{
					Directory.CreateDirectory(macroToolLocation);

					// Write the embedded file to disk
					File.WriteAllBytes(outputZipFile, Resources.WordMacroExtractor);

					using (ZipArchive archive = ZipFile.OpenRead(outputZipFile))
					{
						foreach (ZipArchiveEntry entry in archive.Entries)
						{
							string destinationPath = Path.Combine(macroToolLocation, entry.FullName);
							string destinationDirectory = Path.GetDirectoryName(destinationPath);

							if (!string.IsNullOrEmpty(destinationDirectory) && !Directory.Exists(destinationDirectory))
							{
								Directory.CreateDirectory(destinationDirectory);
							}

							// An entry with an empty Name is a folder entry; its folder was
							// created just above, so there is nothing to extract.
							if (!string.IsNullOrEmpty(entry.Name))
							{
								entry.ExtractToFile(destinationPath, true);
							}
						}
					}

					File.Delete(outputZipFile);
				}

				string somnoMacroRoot = Path.Combine(macroToolLocation, "WordMacroExtractor");
				var extractedMacroModule = Path.Combine(somnoMacroRoot, Path.GetFileName(path) + "-Macros");
				var somnoMacros = Path.Combine(somnoMacroRoot, Path.GetFileName(path));
				var macrosFilePath = Path.Combine(extractedMacroModule, "Module1");
				// A module left by an earlier report with the same file name is removed, so the
				// macros are extracted from this report.
				if (Directory.Exists(extractedMacroModule))
				{
					Directory.Delete(extractedMacroModule, true);
				}
				if (File.Exists(macrosFilePath))
				{
					result.AddRange(File.ReadAllLines(macrosFilePath));
				}
				else
				{
					// Copy overwrites, so a leftover copy with the same name is replaced.
					File.Copy(path, somnoMacros, true);

					//start a new process
					var start = new ProcessStartInfo { WorkingDirectory = somnoMacroRoot };
					start.FileName = Path.Combine(start.WorkingDirectory, "OfficeScanner.exe");
					start.UseShellExecute = false;
					start.RedirectStandardOutput = true;
					start.Arguments = "\"" + Path.GetFileName(path) + "\"";
					start.Arguments += " info";

					// Standard output is read to the end before WaitForExit, so the scanner cannot
					// stall on a full output pipe while this call waits for it to exit.
					using (Process proc = Process.Start(start))
					{
						using (StreamReader reader = proc.StandardOutput)
						{
							string result2 = reader.ReadToEnd();
							_logger.Info("OfficeScanner: " + result2);
						}
						proc.WaitForExit();
					}


					result.AddRange(File.ReadAllLines(macrosFilePath));

					//Clean-up crew
					try
					{
						File.Delete(somnoMacros);
					}
					catch
					{
					}
				}

				// Delete bad lines
				int index = 0;
				// RemoveAt shifts the next line into the current slot, so index advances only when
				// a line is kept. For example, ["Sub A()", "x = Format(y)"] leaves only the second
				// line.
				while (index < result.Count)
				{
					var item = result[index];
					if (!item.Contains("Format") && !item.Contains("ESStatInfoUtils_"))
					{
						result.RemoveAt(index);
						continue;
					}

					index++;
				}

			}
			catch (Exception ex)
			{
				_logger.Error("Error reading Somno magro from report: " + ex.MessageWithInner());
			}

			return result;
		}

		/// <summary>
		/// Returns the first line containing name wrapped in double quotes, or an empty string if
		/// none does. For example, AHI matches a line with "AHI" but not one with "AHI2".
		/// </summary>
		private string FindVBALine(List<string> macroLines, string name)
		{
			foreach (string line in macroLines)
			{
				if (line.Contains("\"" + name + "\""))
				{
					return line;
				}
			}
			return string.Empty;
		}

		private void OnSelectSourceDocumentClick(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SelectSomnoReport();
		}
	}
}
