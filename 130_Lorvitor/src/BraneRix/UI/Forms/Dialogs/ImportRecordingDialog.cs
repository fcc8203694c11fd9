using System;
using System.Threading;
using System.Windows.Forms;
using BraneRix.DataEngine;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.SystemUI;
using LorvitorStrings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Dialogs
{
	/// <summary>
	/// Imports another recording (a scan result chosen in the open dialog) into the loaded one: its signals join the loaded
	/// recording's signals and its scorings are imported into the loaded scorings, as the user ticks them. Written from its callers
	/// (no copy came with the parts) from its caller, ImportRecordingCommand, and the program's own ways of combining
	/// recordings: ImportScoringsCommand (load into scratch containers, then Scorings.Import) and the virtual recording
	/// (a source's LoadData into shared containers). Cancel stops a running load.
	/// </summary>
	public class ImportRecordingDialog : Form
	{
		private readonly IWorkspace _workspace;
		private readonly IScanResult _result;
		private readonly CheckBox _signalsBox = new CheckBox { Dock = DockStyle.Top, Text = LorvitorStrings.Signals, Checked = true };
		private readonly CheckBox _scoringsBox = new CheckBox { Dock = DockStyle.Top, Text = LorvitorStrings.Scorings, Checked = true };
		private readonly Button _importButton = new Button { Text = LorvitorStrings.Import, Dock = DockStyle.Right };
		private readonly Button _cancelButton = new Button { Text = LorvitorStrings.Cancel, Dock = DockStyle.Right };
		private CancellationTokenSource _cancel;

		public ImportRecordingDialog(IWorkspace workspace, IScanResult result)
		{
			_workspace = workspace;
			_result = result;
			Text = LorvitorStrings.ImportRecording;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(360, 110);

			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.Add(_importButton);
			buttons.Controls.Add(_cancelButton);
			Controls.Add(_scoringsBox);
			Controls.Add(_signalsBox);
			Controls.Add(new Label { Dock = DockStyle.Top, Text = result.Info?.DisplayName });
			Controls.Add(buttons);

			_importButton.Click += OnImport;
			_cancelButton.Click += (s, e) => { if (_cancel != null) _cancel.Cancel(); else DialogResult = DialogResult.Cancel; };
		}

		private async void OnImport(object sender, EventArgs e)
		{
			var options = (_signalsBox.Checked ? LoadOptions.Waveforms | LoadOptions.Parameters : 0) | (_scoringsBox.Checked ? LoadOptions.Markers : 0);
			if (options == 0)
			{
				return;
			}
			_importButton.Enabled = _signalsBox.Enabled = _scoringsBox.Enabled = false;
			_cancel = new CancellationTokenSource();
			try
			{
				// Loaded into scratch containers first, so a cancelled or failed load leaves the loaded recording as it was.
				ISignals signals = new Signals();
				var scorings = new TemporaryScorings(new Scorings((IDeviceEvents)null, (IStickyNotes)null, ""));
				await _result.LoadData(options, signals, scorings, new MediaChannels(), new WritableDeviceEvents(), _cancel.Token);

				if (_signalsBox.Checked)
				{
					_workspace.Recording.Signals.AddRange(signals);
				}
				if (_scoringsBox.Checked)
				{
					((Scorings)_workspace.Recording.Scorings).Import(scorings.Source, _workspace.ScoringWriter);
				}
				DialogResult = DialogResult.OK;
			}
			catch (OperationCanceledException)
			{
				DialogResult = DialogResult.Cancel;
			}
			catch (Exception ex)
			{
				MessageBoxEx.Show(this, ex.Message, LorvitorStrings.ImportRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				_importButton.Enabled = _signalsBox.Enabled = _scoringsBox.Enabled = true;
			}
			finally
			{
				_cancel.Dispose();
				_cancel = null;
			}
		}
	}
}
