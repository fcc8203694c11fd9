using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using static Lorvitor.CommonStrings.Strings;

// The scoring half of PulseWaveDetectionPhase: a drop of
// the pulse-wave amplitude within the event durations is scored, unless movement is excluded and it overlaps a
// period the threshold phase found.
internal sealed partial class PulseWaveDetectionPhase
{
	private IStream GetPlethStream()
	{
		return Streams[PlethChannel];
	}

	private void locator_MarkerFound(object sender, EventArgs<DataIndexRange<double>> e)
	{
		IStream stream = GetPlethStream();
		var range = new Period(stream.PositionToTime(e.Data.FirstIndex), stream.PositionToTime(e.Data.LastIndex));
		if (range.Duration.TotalSeconds < m_settings.MinimumEventDuration || range.Duration.TotalSeconds > m_settings.MaximumEventDuration)
			return;
		if (m_settings.ExcludeDuringMovement && m_PeriodFinder.OverlapsAnyPeriod(range))
			return;
		ScoreMarker(new Marker(range, FullTypes.PulseWave.Drop, m_plethSignalType));
	}
}
