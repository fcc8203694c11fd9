/*
 * Lets the user pick a scoring file by typing a path or browsing for one. OK is enabled only when
 * the path names an existing file whose extension matches one of the patterns passed to
 * Initialize. Initialize must run before the path text changes or the browse button is clicked,
 * because both read the pattern set. On OK, the typed path is exposed through ScoringFileName and
 * the dialog closes with OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Dialogs
{
	public class OpenScoringDialog : Form
	{
		private FilePatterns _filePatterns;
		private IContainer components;
		private Button _okButton;
		private Button _cancelButton;
		private TextBox _pathInput;
		private Label label1;
		private Button _openFileButton;

		public OpenScoringDialog()
		{
			InitializeComponent();
		}

		public void Initialize(params FilePattern[] filePatterns)
		{
			_filePatterns = new FilePatterns(filePatterns);
		}

		public string ScoringFileName { get; private set; }

		private void OnOkButtonClick(object sender, System.EventArgs e)
		{
			ScoringFileName = _pathInput.Text;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnOpenFileButtonClick(object sender, System.EventArgs e)
		{
			var saveFileDialog = new OpenFileDialog()
			{
				Filter = _filePatterns.Filter,
				Title = Strings.SelectScoringFileToImport
			};
			// Seeds the browse dialog from the current input: an existing file is preselected, and
			// an existing folder becomes the starting directory.
			if (File.Exists(_pathInput.Text))
			{
				saveFileDialog.FileName = _pathInput.Text;
			}
			else if (Directory.Exists(_pathInput.Text))
			{
				saveFileDialog.InitialDirectory = _pathInput.Text;
			}
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			_pathInput.Text = saveFileDialog.FileName;
		}

		private void OnInputTextChanged(object sender, System.EventArgs e)
		{
			// For example, with a pattern whose extension is "xyz", an existing "C:\a\run.XYZ"
			// enables OK, because the comparison ignores case. A missing file, or one ending in
			// ".txt", leaves OK disabled.
			_okButton.Enabled = File.Exists(_pathInput.Text) && _filePatterns.Matching(_pathInput.Text) != null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OpenScoringDialog));
			_okButton = new Button();
			_cancelButton = new Button();
			_pathInput = new TextBox();
			label1 = new Label();
			_openFileButton = new Button();
			SuspendLayout();
			// 
			// _okButton
			// 
			resources.ApplyResources(_okButton, "_okButton");
			_okButton.Name = "_okButton";
			_okButton.UseVisualStyleBackColor = true;
			_okButton.Click += new System.EventHandler(OnOkButtonClick);
			// 
			// _cancelButton
			// 
			_cancelButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(_cancelButton, "_cancelButton");
			_cancelButton.Name = "_cancelButton";
			_cancelButton.UseVisualStyleBackColor = true;
			// 
			// _pathInput
			// 
			resources.ApplyResources(_pathInput, "_pathInput");
			_pathInput.Name = "_pathInput";
			_pathInput.TextChanged += new System.EventHandler(OnInputTextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// _openFileButton
			// 
			resources.ApplyResources(_openFileButton, "_openFileButton");
			_openFileButton.Name = "_openFileButton";
			_openFileButton.UseVisualStyleBackColor = true;
			_openFileButton.Click += new System.EventHandler(OnOpenFileButtonClick);
			// 
			// OpenScoringDialog
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			CancelButton = _cancelButton;
			Controls.Add(_openFileButton);
			Controls.Add(label1);
			Controls.Add(_pathInput);
			Controls.Add(_cancelButton);
			Controls.Add(_okButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "OpenScoringDialog";
			ShowIcon = false;
			ResumeLayout(false);
			PerformLayout();
		}

		#region FilePatterns

		private class FilePatterns
		{
			private readonly FilePattern[] _content;

			public FilePatterns(params FilePattern[] filePatterns)
			{
				_content = filePatterns;
			}

			/// <summary>
			/// Each pattern yields "Label|*.ext", and these pairs are joined with "|" into the
			/// OpenFileDialog filter string.
			/// </summary>
			public string Filter => string.Join("|", _content.Select(fp => fp.AsFilter()));

			public FilePattern Matching(string fileName)
			{
				// Returns the first pattern whose extension matches, or null when none does.
				return _content.FirstOrDefault(fp => fp.IsMatch(fileName));
			}
		}
		#endregion 

		#region FilePattern
		public class FilePattern
		{
			public FilePattern(string label, string extension)
			{
				Label = label;
				Extension = extension;
			}
			public string Label { get; private set; }
			public string Extension { get; private set; }

			public string AsFilter()
			{
				return $"{Label}|*.{Extension}";
			}
			public bool IsMatch(string fileName)
			{
				return string.Equals($".{Extension}", Path.GetExtension(fileName), System.StringComparison.OrdinalIgnoreCase);
			}
		}

		#endregion
	}
}
