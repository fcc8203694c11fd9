// Written from its callers, from SignalSheetControl's calls: the hint shown on an empty signal sheet.
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Controls
{
	public class InstructionPanel : UserControl
	{
		public InstructionPanel()
		{
			Controls.Add(new Label { AutoSize = true, Text = "InstructionPanel", Dock = DockStyle.Fill });
		}
	}
}
