/*
 * Keeps a toolbar combo box in step with the window span of the active signal sheet's time axis
 * and applies spans the user picks or types. The constructor fills the combo with preset spans and
 * hooks its selection, key and focus events. ActiveDocumentChanged moves the span and
 * load-complete subscriptions from the old sheet to the new one. Each of those events calls
 * UpdateUI, which rewrites the combo text from the axis. User text is parsed with TextToTimeSpan,
 * and the axis center is kept while the span changes. Execute does nothing, so all changes come
 * from the combo event handlers.
 */
using System;
using System.Windows.Forms;
using log4net;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
	public class TimeSpanCommand : Command
	{
		ToolStripComboBox _comboItem;
		ToolStripLabel _label;
		ToolStripSeparator _dividerItem;

		public TimeSpanCommand(ToolStripComboBox comboItem, ToolStripLabel label, ToolStripSeparator dividerItem)
		{
			_comboItem = comboItem;
			_label = label;
			_dividerItem = dividerItem;

			comboItem.BeginUpdate();
			comboItem.Items.Clear();
			// Each preset is added both as a list item and as an auto-complete entry.
			foreach (string s in BraneRix.ComponentModel.Constants.Settings.WindowTimeSpans)
			{
				comboItem.Items.Add(s);
				comboItem.AutoCompleteCustomSource.Add(s);
			}

			comboItem.EndUpdate();
			// The handlers are attached only when the hosted ComboBox exists.
			if (_comboItem.ComboBox != null)
			{
				_comboItem.ComboBox.SelectedValueChanged += new EventHandler(OnTimeComboSelectionChanged);
				_comboItem.ComboBox.KeyDown += new KeyEventHandler(OnTimeComboKeyDown);
				_comboItem.ComboBox.LostFocus += new EventHandler(OnComboLostFocus);
			}
		}

		/// <summary>
		/// Losing focus resets the text to the sheet's actual span, so text that was typed but not
		/// applied is discarded.
		/// </summary>
		private void OnComboLostFocus(object sender, EventArgs e)
		{
			ISignalSheet activeSheet = Manager.Workspace.ActiveSignalSheet;
			if (activeSheet != null)
			{
				string timeToUpdate = Utilities.TimeSpanToText(activeSheet.TimeAxis.WindowSpan);
				_comboItem.Text = timeToUpdate;
			}
		}

		public override void Close()
		{
			_comboItem.ComboBox.SelectedValueChanged -= new EventHandler(OnTimeComboSelectionChanged);
			_comboItem.ComboBox.KeyDown -= new KeyEventHandler(OnTimeComboKeyDown);
			_comboItem.ComboBox.LostFocus -= new EventHandler(OnComboLostFocus);

		}

		private void OnTimeSpanChanged(TimeSpan span)
		{
			UpdateUI();
		}

		public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
		{
			ISignalSheet sheet = newDocument as ISignalSheet;
			ISignalSheet oldSheet = oldDocument as ISignalSheet;

			// The old sheet is unhooked only if it is loaded and has a time axis.
			if (oldSheet != null && oldSheet.IsLoaded && oldSheet.TimeAxis != null)
			{
				oldSheet.TimeAxis.AxisSpanChanged -= new EventHandler<AxisSpanArgs>(OnTimeAxisSpanChanged);
				oldSheet.LoadComplete -= new EventHandler<SignalSheetArgs>(OnSheetLoadComplete);
			}

			if (sheet != null)
			{
				sheet.LoadComplete += new EventHandler<SignalSheetArgs>(OnSheetLoadComplete);
				// The new sheet may have no time axis yet; OnSheetLoadComplete attaches the span
				// handler once loading finishes.
				if (sheet.TimeAxis != null)
				{
					sheet.TimeAxis.AxisSpanChanged += new EventHandler<AxisSpanArgs>(OnTimeAxisSpanChanged);
				}
			}
			UpdateUI();
		}

		private void OnSheetLoadComplete(object sender, SignalSheetArgs args)
		{
			ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
			if (sheet != null && sheet.TimeAxis != null)
			{
				// Removing before adding leaves exactly one subscription, even if
				// ActiveDocumentChanged already attached the handler.
				sheet.TimeAxis.AxisSpanChanged -= new EventHandler<AxisSpanArgs>(OnTimeAxisSpanChanged);
				sheet.TimeAxis.AxisSpanChanged += new EventHandler<AxisSpanArgs>(OnTimeAxisSpanChanged);
			}
			UpdateUI();
		}

		private void OnTimeAxisSpanChanged(object sender, AxisSpanArgs e)
		{
			UpdateUI();
		}

		private void OnTimeComboSelectionChanged(object sender, EventArgs args)
		{
			if (!InUpdate)
			{
				// The handler detaches itself while it writes SelectedText and Text, so those
				// writes do not re-enter it. It reattaches at the end, even when no sheet is
				// active.
				_comboItem.ComboBox.SelectedValueChanged -= new EventHandler(OnTimeComboSelectionChanged);
				if (!Manager.Workspace.IsClosing && Manager.Workspace.IsLoaded)
				{
					ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
					if (sheet != null)
					{
						// The current window span is passed along with the text being parsed.
						TimeSpan span = Utilities.TextToTimeSpan(_comboItem.Text, sheet.TimeAxis.WindowSpan);
						DateTime center = sheet.TimeAxis.Center;

						sheet.TimeAxis.WindowSpan = span;
						// The center captured before the span change is restored. For example, a
						// center of 10:00:30 with a new 60 s span shows 10:00:00 to 10:01:00.
						sheet.TimeAxis.Center = center;
						sheet.SignalCanvas.Focus();

						// The text is read back from the axis after assignment, so the combo shows
						// the span the axis holds, not the raw input.
						string timeSpanToSet = Utilities.TimeSpanToText(sheet.TimeAxis.WindowSpan);
						_comboItem.SelectedText = timeSpanToSet;
						_comboItem.Text = timeSpanToSet;
					}
				}

				_comboItem.ComboBox.SelectedValueChanged += new EventHandler(OnTimeComboSelectionChanged);
			}
		}

		private void OnTimeComboKeyDown(object sneder, KeyEventArgs e)
		{
			if (!InUpdate)
			{
				if (e.KeyCode == Keys.Return)
				{
					ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
					if (sheet != null)
					{
						// Return applies the typed text. Unlike the selection handler, it
						// activates the sheet first, does not check whether the workspace is
						// closing or loaded, and leaves the combo text unchanged.
						TimeSpan span = Utilities.TextToTimeSpan(_comboItem.ComboBox.Text, sheet.TimeAxis.WindowSpan);
						((ISheet)sheet).Activated();
						DateTime center = sheet.TimeAxis.Center;

						sheet.TimeAxis.WindowSpan = span;
						sheet.TimeAxis.Center = center;
						sheet.SignalCanvas.Focus();
					}
				}
			}
		}

		protected override void Execute(IWorkspace workspace)
		{
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			var sheet = workspace.ActiveSignalSheet;
			_comboItem.Visible = sheet != null;
			_label.Visible = sheet != null;
			_dividerItem.Visible = sheet != null;

			// Without a loaded sheet, the combo is disabled and shows the Thirtyseconds string.
			if (sheet == null || ((ISheet)sheet).IsLoaded == false)
			{
				Enabled = false;
				_comboItem.Text = Strings.Thirtyseconds;
				return;
			}

			// A sheet locked to the whole recording disables the combo and leaves its text as it
			// was.
			if (sheet.LockToWholeRecording)
			{
				Enabled = false;
				return;
			}

			Enabled = true;

			string newValue = Utilities.TimeSpanToText(sheet.TimeAxis.WindowSpan);

			// The text is written only when it differs, so an equal value leaves the combo
			// untouched.
			if (_comboItem.Text != newValue)
				_comboItem.Text = newValue;
		}

		public override string Text
		{
			get
			{
				return _comboItem.Text;
			}
			set
			{
				_comboItem.Text = value;
			}
		}

		/// <summary>
		/// Only the combo is affected; the label and divider visibility is set in UpdateUI.
		/// </summary>
		public override bool Visible
		{
			get
			{
				return _comboItem.Visible;
			}
			set
			{
				_comboItem.Visible = value;
			}
		}

		public override bool Enabled
		{
			get
			{
				return _comboItem.Enabled;
			}
			set
			{
				_comboItem.Enabled = value;
			}
		}

		/// <summary>
		/// The command never reports as checked, and assignments are ignored.
		/// </summary>
		public override bool Checked
		{
			get
			{
				return false;
			}
			set
			{

			}
		}
	}
}
