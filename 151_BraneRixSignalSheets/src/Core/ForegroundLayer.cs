// Written from its callers, from SignalCanvas's calls: the top layer of a signal sheet's canvas, holding
// the trace selections and the marker type bar.
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
	public class ForegroundLayer : Layer
	{
	}
}
