// Written from its callers (PARTS lists SheetFormattingEditor and Signal3DFormattingEditor as gaps), from
// SignalSheetPlugin's registrations and the part's editor controls: the sheet's formatting editor (over
// SignalSheetPropertiesControl), the 3D signal's (over Signal3DPropertiesControl) and the group-axis editor's control.
using System.Windows.Forms;
using BraneRix.SignalSheets.Controls;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Core
{
	public class SheetFormattingEditor : BaseSheetFormattingEditor
	{
		private SignalSheetPropertiesControl _control;

		public override string Name => Lorvitor.CommonStrings.Strings.SheetProperties;

		/// <summary>The edited sheet as a signal sheet (the control's grid, colours and watermarks).</summary>
		public ISignalSheet CanvasSheet => Sheet as ISignalSheet;

		public override void ApplyChanges() => _control.ApplyValues();

		public override UserControl CreateUI(IWorkspace workspace)
		{
			_control = new SignalSheetPropertiesControl(this);
			return _control;
		}
	}

	public class Signal3DFormattingEditor : BaseSignalFormattingEditor
	{
		private Signal3DPropertiesControl _control;

		public override string Name => "Signal3DFormattingEditor";

		public override bool CanEditObject(object editObject)
		{
			SignalView = editObject as ISignal3DView;
			return SignalView != null;
		}

		public override void ApplyChanges() => _control.ApplyChanges();

		public override UserControl CreateUI(IWorkspace workspace)
		{
			_control = new Signal3DPropertiesControl(this, (ISignal3DView)SignalView);
			return _control;
		}
	}
}

namespace BraneRix.SignalSheets.Controls
{
	using BraneRix.SignalSheets.Core;

	/// <summary>The group axis of the edited view's signal group: its low and high value.</summary>
	public class GroupAxisControl : UserControl
	{
		private readonly GroupAxisFormattingEditor _editor;
		private readonly NumericUpDown _low = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2 };
		private readonly NumericUpDown _high = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2 };

		public GroupAxisControl(GroupAxisFormattingEditor editor)
		{
			_editor = editor;
			var axis = editor.SignalView.ValueAxis;
			_low.Value = (decimal)axis.Low;
			_high.Value = (decimal)axis.High;
			var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
			panel.Controls.Add(_low);
			panel.Controls.Add(_high);
			Controls.Add(panel);
		}

		public void ApplyValues()
		{
			_editor.SignalView.SetAxisLowHigh((double)_low.Value, (double)_high.Value);
		}
	}
}
