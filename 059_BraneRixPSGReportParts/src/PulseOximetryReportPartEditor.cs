// Written from its callers. Its plugin hands it out; the report editor sheet
// shows it as an ITaskControl, hands it the part's saved PropertyBag and, on Apply, saves
// the bag it returns. It edits the six thresholds the pulse oximetry part reads from its context's properties, with
// that part's defaults.
// OnePageSummaryReportPartEditor, which the one-page summary's plugin hands out, edits the same six
// thresholds, which that part reads with the same defaults.
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Utilities = BraneRix.ComponentModel.Utilities;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PSGReportParts
{
	/// <summary>
	/// Both the constructor and the load handler index Keys, Defaults, Texts and _boxes by the same
	/// position, so these four arrays must keep the same length and order.
	/// </summary>
	public class PulseOximetryReportPartEditor : UserControl, ITaskControl, ITaskPaneActions
	{
		internal static readonly string[] Keys = { "Desat.Threshold1", "Desat.Threshold2", "SpO2.Threshold1", "SpO2.Threshold2", "Pulse.HigherThan", "Pulse.LowerThan" };

		internal static readonly double[] Defaults = { 90, 85, 90, 85, 100, 40 };

		private static readonly string[] Texts = { "Desaturation threshold 1 (%):", "Desaturation threshold 2 (%):", "SpO2 time below (%):", "SpO2 time below, second (%):", "Pulse time higher than (bpm):", "Pulse time lower than (bpm):" };

		private PropertyBag _properties;

		private IWorkspace _workspace;

		private TableLayoutPanel _table;

		private readonly NumericTextBox[] _boxes = new NumericTextBox[Keys.Length];

		public bool CanClose => true;

		public bool HasInfo => false;

		public int HelpID => 0;

		public bool ShowNumber => true;

		public bool CanCollapse => true;

		public event EventHandler DataSourceChanged;

		public PulseOximetryReportPartEditor()
		{
			InitializeComponent();
			// Seeding a fresh bag with every default means DataSource returns a complete set of
			// six values even if no bag is ever handed in.
			_properties = new PropertyBag();
			for (int i = 0; i < Keys.Length; i++)
			{
				_properties[Keys[i]] = Defaults[i];
			}
		}

		bool ITaskControl.Closing()
		{
			return true;
		}

		void ITaskControl.Apply()
		{
			for (int i = 0; i < Keys.Length; i++)
			{
				// An empty box keeps whatever value the current bag already held for that key. The
				// new values are written into the bag instance the editor holds, which is the one
				// last passed to DataSource.
				if (!string.IsNullOrEmpty(_boxes[i].Text))
				{
					_properties[Keys[i]] = Utilities.DoubleStringToValue(_boxes[i].Text);
				}
			}
		}

		public object DataSource
		{
			get { return _properties; }
			set
			{
				// A null or any non-PropertyBag value is ignored, so the previous bag, or the
				// seeded defaults, stays in use.
				if (value is PropertyBag)
				{
					_properties = (PropertyBag)value;
				}
			}
		}

		public IWorkspace Workspace
		{
			get { return _workspace; }
			set { _workspace = value; }
		}

		private void Editor_Load(object sender, EventArgs e)
		{
			for (int i = 0; i < Keys.Length; i++)
			{
				// A key that is absent or not stored as a double shows its default instead. For
				// example, a bag without "Pulse.LowerThan" puts 40 in the last box. Boxes are
				// filled only when Load fires, so a bag set later is not shown.
				double value = _properties.ValueExists(Keys[i], typeof(double)) ? (double)_properties[Keys[i]] : Defaults[i];
				_boxes[i].Text = Utilities.DoubleValueToString(value);
			}
		}

		public void RaiseDataSourceChangedEvent()
		{
			DataSourceChanged?.Invoke(this, EventArgs.Empty);
		}

		private void Box_TextChanged(object sender, EventArgs e)
		{
			// Every text change raises DataSourceChanged, including those made by the load handler
			// when it fills the boxes.
			RaiseDataSourceChangedEvent();
		}

		private void InitializeComponent()
		{
			_table = new TableLayoutPanel { ColumnCount = 2, RowCount = Keys.Length, Location = new System.Drawing.Point(16, 12), Size = new System.Drawing.Size(400, 26 * Keys.Length), Name = "_table" };
			_table.ColumnStyles.Add(new ColumnStyle());
			_table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60f));
			for (int i = 0; i < Keys.Length; i++)
			{
				_table.RowStyles.Add(new RowStyle(SizeType.Absolute, 26f));
				_table.Controls.Add(new Label { Text = Texts[i], AutoSize = true, Anchor = AnchorStyles.Right }, 0, i);
				_boxes[i] = new NumericTextBox { Name = Keys[i], Size = new System.Drawing.Size(54, 20), TextAlign = HorizontalAlignment.Right };
				_boxes[i].TextChanged += Box_TextChanged;
				_table.Controls.Add(_boxes[i], 1, i);
			}
			Controls.Add(_table);
			Name = "PulseOximetryReportPartEditor";
			Size = new System.Drawing.Size(433, 26 * Keys.Length + 24);
			Load += Editor_Load;
		}
	}

	/// <summary>
	/// This class adds nothing, so it has the same keys, defaults and layout. Its Name also stays
	/// "PulseOximetryReportPartEditor".
	/// </summary>
	public class OnePageSummaryReportPartEditor : PulseOximetryReportPartEditor
	{
	}
}
