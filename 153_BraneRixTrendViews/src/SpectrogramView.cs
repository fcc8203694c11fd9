/*
 * Shows a spectrogram of one bipolar EEG channel through a single Signal3DView child. The
 * constructor picks the first bipolar usable signal. SetSignal band-pass filters it and, when an
 * ECG channel exists, passes it through an ECG adaptive filter. It then creates the child, or
 * re-targets the existing one, with the periodogram plugin. A right-click menu switches the signal
 * or colour map and scales the map's step size; _selectedColorMap tracks the map that this scaling
 * acts on. DrawAxis adds ZAxis low and high labels beside the child, and the view hides itself
 * when no usable signal exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// SpectrogramView has one signal view as child.
	/// </summary>
	public class SpectrogramView : GroupView
	{
		private Lorvitor.ApplicationModel.ColorMap _selectedColorMap;
		private string _selectedSignalTypeName;
		private const double HighPassFilterFrequency = 0.3; //Hertz
		private const double LowPassFilterFrequency = 35d; //Hertz
	 	/// <summary>
	 	/// Arousals per hour in bed; MaxValue stands in when the count is NaN.
	 	/// </summary>
	 	private double _aiValue = Double.MaxValue;

		/// <summary>
		/// Creates the SpectrogramView.
		/// </summary>
		/// <param name="info">the SleepPlotInfo to use for this view</param>
		public SpectrogramView(SleepPlotInfo info) : base(info)
		{
			var bsignal = UsableSignals.FirstOrDefault(s => s.Info.IsBipolar);
			SetSignal(bsignal);
			// With no bipolar signal, SetSignal adds no child, so the view is hidden.
			if (Children.Length == 0)
				Visible = false;
			ColorMap.PeriodogramMaps.ToList().ForEach(
				a => { if (SignalView != null && a.Label == SignalView.Cache.ColorMapLabel) _selectedColorMap = a; });
		}

		public IEnumerable<ISignal> UsableSignals
		{
			get { return Info.Workspace.Recording.Signals.BipolarEEGSignals(); }
		}

		private ISignal GetAvailableECG()
		{
			// EKG is checked before EKGLegacy, and the first one the recording has is returned;
			// null if neither exists.
			var ecgSignals = new List<SignalType> { SignalTypes.EKG, SignalTypes.EKGLegacy };
			var signals = ecgSignals.Select(ecgSignalType => Info.Workspace.Recording.Signals[ecgSignalType]);
			return signals.FirstOrDefault(ecgSignal => ecgSignal != null);
		}

		private void SetSignal(ISignal eegSignal)
		{
			// A null signal leaves the current selection and child untouched.
			if (eegSignal == null) return;
			_selectedSignalTypeName = eegSignal.Info.Type.FullType;

			ICustomDerivedSignalPlugin plugin = null;
			try
			{
				// A failed lookup is swallowed, leaving plugin null, and that value is still
				// passed to the child.
				plugin = (ICustomDerivedSignalPlugin)Info.Workspace.Application.Plugins.Find("BraneRix.Periodogram");
			}
			catch (Exception)
			{ }

			// First, add filter for EEG signals
			eegSignal = new SignalDisplayFilter(eegSignal, HighPassFilterFrequency, LowPassFilterFrequency, false, false, false, false);

			var ecgSignal = GetAvailableECG();
			if (ecgSignal != null)
			{
				// Then, add filter for ECG signal
				ecgSignal = new SignalDisplayFilter(ecgSignal, HighPassFilterFrequency, LowPassFilterFrequency, false, false, false, false);

				//Add the EcgAdaptiveFilter signal in order to create the bitmap with that filter.
				//This is to create bitmaps with reduced EKG noise.
				eegSignal = new EcgAdaptiveFilterSignal(eegSignal, ecgSignal);
			}

			if (SignalView == null)
			{
				// Bandwidth is half the filtered signal's sampling rate, for example 100 for a 200
				// Hz channel.
				SignalView = new Signal3DView(eegSignal, Info.TimeAxis, Info, plugin, height: 60,
					bandwidth: eegSignal.Info.SamplingRate / 2);
				// The margin counts toward the group's height, since GroupView sums children's
				// Height plus YMargin.
				SignalView.YMargin += 6;
				AxisLabel = Strings.Spectrogram + @" (" + eegSignal.Info.Label + @")";
				AddChild(SignalView);
			}
			else
			{
				AxisLabel = Strings.Spectrogram + @" (" + eegSignal.Info.Label + @")";
				// Re-targeting keeps the child, and Signal3DView.SetSignal carries its colour map
				// label over.
				SignalView.SetSignal(eegSignal, plugin);
				Info.RaiseViewNeedsRedraw(this);
			}
			// Resynchronises _selectedColorMap with the label the child's cache ended up with.
			if (SignalView != null)
				_selectedColorMap = ColorMap.PeriodogramMaps.FirstOrDefault(a => a.Label == SignalView.Cache.ColorMapLabel);
		}

		public Signal3DView SignalView { get; private set; }
		public ISignal Signal
		{
			get
			{
				return SignalView?.Signal;
			}
		}

		public string SelectedSignalTypeName 
		{
			get { return _selectedSignalTypeName; }
		}
		public string SelectedColorMapLabel
		{
			get { return SignalView?.Cache?.ColorMapLabel; }
		}
		/// <summary>
		/// Returns false for an empty name or when no usable signal has that type; otherwise
		/// switches and returns true.
		/// </summary>
		public bool SetSignalByTypeName(String signalTypeName)
		{
			if (string.IsNullOrEmpty(signalTypeName)) return false;
			var eegSignal = UsableSignals.FirstOrDefault(s => s.Info.Type.FullType == signalTypeName);
			if (eegSignal == null) return false;
			SetSignal(eegSignal);
			return true;
		}
		/// <summary>
		/// Returns false when the label is empty, no child exists, or no periodogram map has the
		/// label.
		/// </summary>
		public bool SetColorMapByLabel(String colorMapLabel)
		{
			if (string.IsNullOrEmpty(colorMapLabel) || SignalView == null) return false;
			var map = ColorMap.PeriodogramMaps.FirstOrDefault(a => a.Label == colorMapLabel);
			if (map == null) return false;
			_selectedColorMap = map;
			SignalView.SetColorMap(map);
			Info.RaiseViewNeedsRedraw(this);
			return true;
		}
		protected override void ParentSizeChanged()
		{
			// Keeps the child as tall as the group before the base handles the resize.
			SignalView.Height = Height;
			base.ParentSizeChanged();
		}

		/// <summary>
		/// OnMouseDown
		/// </summary>
		/// <param name="pt">position of mouse</param>
		/// <param name="whichButton">which mouse button was pressed</param>
		/// <returns></returns>
		public override bool MouseDown(Point pt, MouseButtons whichButton)
		{
			// Buttons other than the right one get the base behaviour.
			if (whichButton != MouseButtons.Right)
				return base.MouseDown(pt, whichButton);
			var contextMenu = new ContextMenu();
			foreach (var signal in UsableSignals)
			{
				if (signal.Info.IsBipolar)
				{
					var item = new MenuItem(signal.Info.Label);
					item.Tag = signal;
					contextMenu.MenuItems.Add(item);
					// The current signal is marked by comparing the child's SourceSignal type with
					// each item's type.
					if (SignalView != null && SignalView.SourceSignal.Info.Type == signal.Info.Type)
						item.Checked = true; //TFS47604
					// Signal items share the colour map handler, which tells items apart by their
					// Tag.
					item.Click += OnColorMapMenuItemClick;
				}
			}
			// A "-" entry shows as a separator line in a WinForms menu.
			contextMenu.MenuItems.Add("-");
			foreach (var colorMap in ColorMap.PeriodogramMaps)
			{				
				var item = new MenuItem(colorMap.Label);
				item.Tag = colorMap;
				contextMenu.MenuItems.Add(item);
				if (SignalView != null && SignalView.Cache.ColorMapLabel == item.Text)
					item.Checked = true; //TFS47604
				item.Click += OnColorMapMenuItemClick;
			}
			contextMenu.MenuItems.Add("-");

			var autoScaleItem = new MenuItem(Strings.AutoScaleReset);
			contextMenu.MenuItems.Add(autoScaleItem);
			autoScaleItem.Click += autoScaleItem_Click;

			var increaseText = new MenuItem(Strings.IncreaseScale);
			contextMenu.MenuItems.Add(increaseText);
			increaseText.Click += increaseItem_Click;

			var decreaseText = new MenuItem(Strings.DescreaseScale);
			contextMenu.MenuItems.Add(decreaseText);
			decreaseText.Click += decreaseItem_Click;
			contextMenu.Show(Info.Control, pt);
			return true;
		}


		private void autoScaleItem_Click(object sender, EventArgs e)
		{
			if (_selectedColorMap == null) return; 

			// Auto scale recalculates the step size instead of restoring a stored value.
			_selectedColorMap.CalculateStepSize();
			SignalView.SetColorMap(_selectedColorMap);
			Info.RaiseViewNeedsRedraw(this);
		}
		private void increaseItem_Click(object sender, EventArgs e)
		{
			if (_selectedColorMap == null) return;

				// Each step multiplies by 1.1, for example 1.0 becomes 1.1; a later decrease
				// divides by 1.1 and brings it back.
				_selectedColorMap.StepSize = _selectedColorMap.StepSize * 1.1;
			SignalView.SetColorMap(_selectedColorMap);
			Info.RaiseViewNeedsRedraw(this);
		}
		private void decreaseItem_Click(object sender, EventArgs e)
		{
			if (_selectedColorMap == null) return; 

				_selectedColorMap.StepSize = _selectedColorMap.StepSize / 1.1;
			SignalView.SetColorMap(_selectedColorMap);
			Info.RaiseViewNeedsRedraw(this);
		}
		/// <summary>
		/// The Tag is tested as a ColorMap first, then as a signal; any other Tag does nothing.
		/// </summary>
		private void OnColorMapMenuItemClick(object sender, EventArgs e)
		{
			var item = sender as MenuItem;
			if (item == null) return;
			var colorMap = item.Tag as ColorMap;
			if (colorMap != null)
			{
				SetColorMapByLabel(colorMap.Label);
				return;
			}
			var signal = item.Tag as ISignal;
			if (signal == null) return;
			SetSignal(signal);
		}

		public override void UpdateResultValues(IStatsInPeriod reportPeriod)
		{
			IStatistics stats = reportPeriod.InBed;
			// The rate is taken from the in-bed statistics of the report period.
			_aiValue = stats.Markers[Types.Arousal].Periods.CountPerHour;
			if (Double.IsNaN(_aiValue)) _aiValue = Double.MaxValue;
		}


		/// <summary>
		/// The spectrogram offers no result tooltip, so an empty text and rectangle are returned.
		/// </summary>
		public override BraneRix.ComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
		{
			return new BraneRix.ComponentModel.Pair<string, Rectangle>(String.Empty, Rectangle.Empty);
		}

		public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
		{
			base.DrawAxis(canvas, axisWidth, isPrinting);

			// The label column is aligned vertically with the child and is as wide as the axis
			// area.
			var b = SignalView.Bounds;
			b.Width = axisWidth;

			var lowstring = SignalView.ZAxis.GetValueAsString(SignalView.ZAxis.Low, true) + Strings.Hz;
			var highstring = SignalView.ZAxis.GetValueAsString(SignalView.ZAxis.High, true) + Strings.Hz;

			var font = new Font("Tahoma", 6, FontStyle.Regular);

			var size1 = canvas.MeasureString(lowstring, font);
			var size2 = canvas.MeasureString(highstring, font);

			float halfSize = size2.Height / 2;

			// The high label is centred on the child's top edge, and the low label sits 4 pixels
			// above the bottom edge.
			canvas.DrawString(highstring, font, Brushes.Gray,
				new PointF(b.Right - size2.Width - 1, b.Top - halfSize));
			canvas.DrawString(lowstring, font, Brushes.Gray,
				new PointF(b.Right - size1.Width - 1, b.Bottom - halfSize - 4));
			// Two-pixel ticks mark the top and bottom rows at the column's right edge.
			canvas.DrawLine(Pens.Gray, new PointF(b.Right, b.Top), new PointF(b.Right - 2, b.Top));
			canvas.DrawLine(Pens.Gray, new PointF(b.Right, b.Bottom - 1), new PointF(b.Right - 2, b.Bottom - 1));
			font.Dispose();
		}


	}
}
