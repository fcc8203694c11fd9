namespace Lorvitor.ChartingLib
{
	// Written for this build: the chart setting naming the signal group a chart reads (SpectogramChart's
	// FindInputSignal takes it; the class is in no part). Only the member its caller reads.
	public class SignalBinding
	{
		public string InputSignalGroup;
	}
}
