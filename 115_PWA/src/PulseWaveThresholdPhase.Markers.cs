using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using static Lorvitor.CommonStrings.Strings;

// The half of PulseWaveThresholdPhase its locator reports to:
// each stretch below the threshold, widened by a second on either side, goes to the buffer the detection phase asks.
internal sealed partial class PulseWaveThresholdPhase
{
	private void m_staticThresholdLocator_PeriodFound(object sender, EventArgs<IndexRange> e)
	{
		IStream stream = Streams[PulseWaveThresholdingSignalChannel];
		m_PeriodFinder.AddPeriod(new Period(stream.PositionToTime(e.Data.FirstIndex).AddSeconds(-1), stream.PositionToTime(e.Data.LastIndex).AddSeconds(1)));
	}
}
