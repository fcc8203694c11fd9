/*
 * Shows arousal periods from the active scoring as a yellow bar in the sleep plot. Each result
 * update hides the bar when the active scoring has no arousal in the view's enclosure.
 */
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;


namespace BraneRix.PelmeRel
{
	class ArousalsResultView : GroupView
	{
		private readonly PeriodView _arousalsView;

		public ArousalsResultView(SleepPlotInfo info)
			: base(info)
		{
			AxisLabel = Strings.Arousals;
			AxisImage = Images.Arousals_24;
			Visibility = GroupViewVisibility.ActiveAndAnyChildVisible;
			MinimumHeight = 32;
			_arousalsView = new PeriodView(info, 10, Colors.Yellow.SixtyPercent, Types.Arousal, true);
			// Centres the 10-pixel bar vertically in the row: with the 32-pixel minimum height the
			// margin is (32 - 10) / 2 = 11.
			_arousalsView.YMargin = (MinimumHeight - 10) / 2;
			AddChild(_arousalsView);
		}

		public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod stats)
		{
			_arousalsView.Visible = ViewShouldBeDisplayed();
		}

		private bool ViewShouldBeDisplayed()
		{
			// If any link in the chain down to the active scoring is missing, there is nothing to
			// show, so the bar stays hidden.
			if (Info?.Workspace?.Recording?.Scorings?.Active == null) return false;
			return Info.Workspace.Recording.Scorings.Active.FindAny(Info.Enclosure, Period.Relation.Equal, Types.Arousal).Any();
		}
	}
}
