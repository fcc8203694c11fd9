// Written from its callers: SignalBinding came with no part. From its one caller (SpectogramChart.FindInputSignal): a chart's
// binding to its input signal, named by the signal group the input is found in (as the chart settings' InputSignalGroup).
namespace Lorvitor.ChartingLib
{
	public class SignalBinding
	{
		public string InputSignalGroup;
	}
}
