// Written from its caller FFTControl and its sibling PeriodogramToolView: the FFT tool
// view's plugin (its lock, followed signal and axes per instance). The ID is chosen.
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Model;

namespace BraneRix.SignalSheets.Core
{
	/// <summary>
	/// An FFT tool view whose settings are a locked flag, the name of the followed signal and the
	/// graph axes. The Properties getter and setter save and load these settings through a
	/// PropertyBag. CreateUI builds the FFTControl and keeps a reference to it, which the getter
	/// later uses.
	/// </summary>
	public class FFTToolViewPlugin : ToolViewPlugin
	{
		private FFTControl _control;
		private readonly GraphAxes<double, double> _axes = new GraphAxes<double, double>();

		public bool LockedToSignal { get; set; }
		public string ActiveSignal { get; set; } = string.Empty;
		public GraphAxes<double, double> Axes { get { return _axes; } }

		public override PropertyBag Properties
		{
			get
			{
				// The control refreshes the settings before they are saved. Before CreateUI the
				// control is null, and the stored values are saved unchanged.
				_control?.UpdateProperties();
				var p = new PropertyBag { ["LockedToSignal"] = LockedToSignal, ["ActiveSignal"] = ActiveSignal };
				_axes.Save(p);
				return p;
			}
			set
			{
				if (value == null)
					return;
				// Initialized is set for any non-null bag. A key that is missing or has the wrong
				// type keeps its current value.
				Initialized = true;
				if (value.ValueExists("LockedToSignal", typeof(bool)))
					LockedToSignal = (bool)value["LockedToSignal"];
				if (value.ValueExists("ActiveSignal", typeof(string)))
					ActiveSignal = (string)value["ActiveSignal"];
				_axes.Load(value);
			}
		}

		public override Control Control { get { return _control; } }
		/// <summary>
		/// Clone returns a new plugin with default settings and copies nothing.
		/// </summary>
		public override object Clone() { return new FFTToolViewPlugin(); }
		public override string Name { get { return Strings.FFT; } }
		public override string ID { get { return "BraneRix.FFT"; } }
		public override Version Version { get { return new Version(2, 0, 0); } }

		public override Control CreateUI(ISignalSheet sheet)
		{
			_control = new FFTControl(sheet) { ToolView = this };
			return _control;
		}

		protected override void OwnerSheetChanged()
		{
		}
	}
}
