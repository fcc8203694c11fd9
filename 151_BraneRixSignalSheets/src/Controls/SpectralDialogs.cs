// Written from their callers: the periodogram's properties dialog (PeriodogramControl.ShowProperties:
// FFT order, overlap in percent, signal window) and the flow-volume view's settings dialog (below), OK/Cancel.
using System;
using System.Windows.Forms;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalSheets.Controls
{
	/// <summary>
	/// Two modal settings forms, each with OK and Cancel. The caller sets the typed properties
	/// before showing the form and reads them back afterwards. Those properties read and write the
	/// controls directly, so the form keeps no other state. Controls go into a two-column
	/// TableLayoutPanel, so each label pairs with the editor added right after it. OK and Cancel
	/// set DialogResult, and AcceptButton and CancelButton bind Enter and Escape to them. Values
	/// outside a NumericUpDown's Minimum and Maximum make the property setters throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public class PeriodogramPropertiesDialog : Form
	{
		/// <summary>
		/// The FFT order is limited to 4 through 16. Setting FFTOrder outside that range throws.
		/// </summary>
		private readonly NumericUpDown _order = new NumericUpDown { Minimum = 4, Maximum = 16 };
		/// <summary>
		/// The overlap is a percentage from 0 to 90.
		/// </summary>
		private readonly NumericUpDown _overlap = new NumericUpDown { Minimum = 0, Maximum = 90 };
		private readonly ComboBox _window = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

		public PeriodogramPropertiesDialog()
		{
			Text = Lorvitor.CommonStrings.Strings.Periodogram;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.Manual;
			AutoSize = true;
			// Enum.GetValues gives one entry per name, so two names with the same value would both
			// appear. The Contains check keeps only the first of them.
			foreach (WindowType type in Enum.GetValues(typeof(WindowType)))
				if (!_window.Items.Contains(type)) _window.Items.Add(type);
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
			table.Controls.Add(new Label { Text = "FFT order", AutoSize = true });
			table.Controls.Add(_order);
			table.Controls.Add(new Label { Text = "Overlap (%)", AutoSize = true });
			table.Controls.Add(_overlap);
			table.Controls.Add(new Label { Text = "Window", AutoSize = true });
			table.Controls.Add(_window);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			table.Controls.Add(ok);
			table.Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(table);
		}

		public int FFTOrder { get { return (int)_order.Value; } set { _order.Value = value; } }
		public double Overlap { get { return (double)_overlap.Value; } set { _overlap.Value = (decimal)value; } }
		/// <summary>
		/// The getter unboxes SelectedItem, so it throws while nothing is selected. Set WindowType
		/// before reading it.
		/// </summary>
		public WindowType WindowType { get { return (WindowType)_window.SelectedItem; } set { _window.SelectedItem = value; } }
	}
}

namespace BraneRix.SignalSheets.Controls
{
	/// <summary>
	/// Written from its caller FlowVolumeLoopsControl.ShowPropertyDialog: the flow-volume
	/// view's settings (window duration in seconds, whether the graph's and the RIP belts' phase angles are shown), OK/Cancel.
	/// </summary>
	public class FlowVolumeLoopsSettingsDialog : Form
	{
		/// <summary>
		/// The window length in whole seconds runs from 1 to 600, that is 1 s to 10 min.
		/// </summary>
		private readonly NumericUpDown _seconds = new NumericUpDown { Minimum = 1, Maximum = 600 };
		private readonly CheckBox _graphAngle = new CheckBox { Text = "Graph angle", AutoSize = true };
		private readonly CheckBox _ripAngle = new CheckBox { Text = "RIP phase angle", AutoSize = true };

		public FlowVolumeLoopsSettingsDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.Manual;
			AutoSize = true;
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
			table.Controls.Add(new Label { Text = "Window (s)", AutoSize = true });
			table.Controls.Add(_seconds);
			// The two check boxes fill both cells of one row, which puts OK and Cancel on the next
			// row.
			table.Controls.Add(_graphAngle);
			table.Controls.Add(_ripAngle);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			table.Controls.Add(ok);
			table.Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(table);
		}

		/// <summary>
		/// The value is stored as seconds. For example, 90 in the box reads back as 1 min 30 s, and
		/// setting 2 min puts 120 in the box.
		/// </summary>
		public TimeSpan WindowDuration { get { return TimeSpan.FromSeconds((double)_seconds.Value); } set { _seconds.Value = (decimal)value.TotalSeconds; } }
		public bool ShowGraphAngle { get { return _graphAngle.Checked; } set { _graphAngle.Checked = value; } }
		public bool ShowRIPPhaseAngle { get { return _ripAngle.Checked; } set { _ripAngle.Checked = value; } }
	}
}
