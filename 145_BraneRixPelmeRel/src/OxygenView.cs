/*
 * Adds one 24-pixel titration event row for the oxygen type to a group view and redraws it
 * whenever result values are updated.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.ParameterLibrary;

namespace BraneRix.PelmeRel
{
	class OxygenView : GroupView
	{
		private readonly TitrationEventView _eventView;

		public OxygenView(SleepPlotInfo info) : base(info)
		{
			AxisImage = Images.icon_oxygen_o2;
			AxisLabel = Strings.Label_Oxygen;
			Visibility = GroupViewVisibility.ActiveAndAnyChildVisible;

			_eventView = new TitrationEventView(info, 24, FullTypes.Oxygen.O2) { YMargin = 10 };
			_eventView.Initialize();
			AddChild(_eventView);
		}

		/// <summary>
		/// The interpreter, parameters and stats are ignored; the event row only refreshes itself.
		/// </summary>
		public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod stats)
		{
			_eventView.Update();
		}
	}
}
