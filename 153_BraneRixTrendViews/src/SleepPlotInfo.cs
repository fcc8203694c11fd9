using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.UI.Core.Polygons;
using Periods = Lorvitor.ComponentModel.Periods;


namespace BraneRix.TrendViews
{
	/// <summary>
	/// SleepPlotInfo holds the state shared by the result views;
	///  the views raise its events to share state changes.
	/// </summary>
	public class SleepPlotInfo
    {
		/// <summary>
		/// Each event is raised with the view as sender, so handlers can tell which view changed.
		/// </summary>
		public event EventHandler ViewVisibleStateChanged;
		public event EventHandler ViewNeedsRedrawing;
		public event EventHandler ViewAxisNeedsRedrawing;
		public event EventHandler ToolTipChanged;

        public IStatsInPeriod ReportPeriod;
		public ITimeAxis TimeAxis;
		private ISheet _sheet;
		public Control Control;
		private string _toolTip = string.Empty;

		/// <summary>
		/// No args constructor is necessary to it can be used in UserControls
		/// </summary>
		public SleepPlotInfo()
		{
		}

		/// <summary>
		/// Workspace to which view is bound.
		/// </summary>
		public IWorkspace Workspace
		{
			// Throws when no sheet has been set.
			get { return _sheet.Workspace; }
		}

		/// <summary>
		/// Sheet to which trend view is bound.
		/// </summary>
		public ISheet Sheet
		{
			get { return _sheet; }
			set { _sheet = value; }
		}

		/// <summary>
		/// Report period; enclosure for trend.
		/// </summary>
		public Period Enclosure
		{
			get { return ReportPeriod.Period;}
		}

		/// <summary>
		/// Total InBed periods of the report period.
		/// </summary>
		public Periods TotalInBedPeriods
		{
			// Reads the sleep periods of the analysis, whatever the name suggests.
			get { return ReportPeriod.InAnalysis[NamedPeriods.Sleep].Periods.Content; }
		}

		/// <summary>
		/// Fetcher is used by polygon cache.
		/// </summary>
		public PolygonFetcherF Fetcher { get; set; }

		/// <summary>
		/// Text to use when displaying a tooltip for current view
		/// </summary>
		public string ToolTip
		{
			get { return _toolTip; }
			set
			{
				// An unchanged value raises no ToolTipChanged event.
				if( _toolTip == value )
					return;
				_toolTip = value;
				ToolTipChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raises RedrawEvent in Info.
		/// </summary>
		/// <param name="view">object which asked for the event to be raised.</param>
		public void RaiseViewNeedsRedraw(object view)
        {
            ViewNeedsRedrawing?.Invoke(view, EventArgs.Empty);
        }
		
        public void RaiseViewAxisNeedsRedrawing(object view)
        {
            ViewAxisNeedsRedrawing?.Invoke(view, EventArgs.Empty);
        }

        public void RaiseVisibleChanged(object view)
		{
			ViewVisibleStateChanged?.Invoke(view, EventArgs.Empty);
		}

		// the statistics' interpreter and parameters, and whether the scoring holds sleep stages: the views and
		// parameter managers read them
		public IInterpreter Interpreter { get; private set; }
		public Lorvitor.ParameterLibrary.IParameters Parameters { get; private set; }

		public void SetStats(IInterpreter interpreter, Lorvitor.ParameterLibrary.IParameters parameters, IStatsInPeriod reportPeriod)
		{
			Interpreter = interpreter;
			Parameters = parameters;
			ReportPeriod = reportPeriod;
		}

		public bool ContainsSleepStages()
		{
			IMarkers scorings = Workspace?.Recording?.Scorings?.Active;
			return scorings != null && Lorvitor.ScoringEngine.Core.ScoringExtensions.FindPSGType(scorings) != Lorvitor.ScoringEngine.Core.PSGType.None;
		}

		public bool IsVisible
		{
			// False when no sheet is set.
			get { return _sheet != null && _sheet.IsVisible; }
		}
	}

}
