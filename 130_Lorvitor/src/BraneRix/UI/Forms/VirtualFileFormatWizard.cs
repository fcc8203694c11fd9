using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;
using LorvitorStrings = Lorvitor.CommonStrings.Strings;
using Strings = Lorvitor.Dalbevik.Resources.Strings;

namespace BraneRix.UI.Forms
{
	/// <summary>
	/// Creates a virtual recording: the descriptor that 070's VirtualFileFormatScanner finds (an XML file beside the recordings it
	/// combines; each &lt;recordingsource&gt; names one of them by &lt;filename&gt; and by &lt;folder&gt;, the recording's name that the
	/// scanner matches). Written for this build from its caller (130's CreateVirtualRecordingCommand) and that scanner: no copy
	/// came with the parts (063's and 070's gap). The user picks a folder, ticks the recordings in it and names the new one.
	/// </summary>
	public class VirtualFileFormatWizard : Form
	{
		private readonly TextBox _nameBox = new TextBox { Dock = DockStyle.Top };
		private readonly Button _folderButton = new Button { Dock = DockStyle.Top, Text = Strings.ChooseFolder };
		private readonly CheckedListBox _sources = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
		private readonly Button _okButton = new Button { Text = LorvitorStrings.OK, Dock = DockStyle.Right, Enabled = false };
		private readonly Button _cancelButton = new Button { Text = LorvitorStrings.Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
		private string _folder;

		public VirtualFileFormatWizard(IWorkspace workspace)
		{
			Text = LorvitorStrings.VirtualRecording;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(420, 320);
			CancelButton = _cancelButton;

			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.Add(_okButton);
			buttons.Controls.Add(_cancelButton);
			Controls.Add(_sources);
			Controls.Add(_folderButton);
			Controls.Add(_nameBox);
			Controls.Add(new Label { Dock = DockStyle.Top, Text = Strings.VirtualRecordingName });
			Controls.Add(buttons);

			_folderButton.Click += OnChooseFolder;
			_nameBox.TextChanged += (s, e) => UpdateOk();
			_sources.ItemCheck += (s, e) => BeginInvoke(new Action(UpdateOk));
			_okButton.Click += OnOk;
		}

		private void UpdateOk()
		{
			_okButton.Enabled = _folder != null && _nameBox.Text.Trim().Length > 0 && _sources.CheckedItems.Count > 0;
		}

		/// <summary>Lists the folder's recordings: its sub-folders and files (the descriptors, *.xml, left aside).</summary>
		private void OnChooseFolder(object sender, EventArgs e)
		{
			using (var dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				_folder = dialog.SelectedPath;
			}
			_sources.Items.Clear();
			foreach (var entry in Directory.GetDirectories(_folder).Concat(Directory.GetFiles(_folder)
				.Where(f => !string.Equals(Path.GetExtension(f), ".xml", StringComparison.OrdinalIgnoreCase))).OrderBy(f => f))
			{
				_sources.Items.Add(Path.GetFileName(entry));
			}
			UpdateOk();
		}

		private void OnOk(object sender, EventArgs e)
		{
			string file = Path.Combine(_folder, _nameBox.Text.Trim() + ".xml");
			if (File.Exists(file))
			{
				MessageBoxEx.Show(this, LorvitorStrings.VirtualRecordingAlreadyExists, LorvitorStrings.VirtualRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			WriteDescriptor(file, _sources.CheckedItems.Cast<string>().ToArray());
			DialogResult = DialogResult.OK;
		}

		/// <summary>Writes the descriptor: one recordingsource per source, its folder being the recording's name (the file name
		/// without extension), as the scanner matches it.</summary>
		public static void WriteDescriptor(string file, string[] sources)
		{
			var document = new XmlDocument();
			var root = document.AppendChild(document.CreateElement("virtualrecording"));
			root.AppendChild(document.CreateElement("recid")).InnerText = Path.GetFileNameWithoutExtension(file);
			foreach (var source in sources)
			{
				var node = root.AppendChild(document.CreateElement("recordingsource"));
				node.AppendChild(document.CreateElement("filename")).InnerText = source;
				node.AppendChild(document.CreateElement("folder")).InnerText = Path.GetFileNameWithoutExtension(source);
			}
			document.Save(file);
		}
	}
}
