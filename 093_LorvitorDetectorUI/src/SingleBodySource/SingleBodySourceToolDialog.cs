// Written from its caller: the single body source tool's result dialog, one row per
// analysed day (its period, the status and the coherence the calculator gave).
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Status;

namespace Lorvitor.DetectorUI.SingleBodySource
{
	public class SingleBodySourceToolDialog : Form
	{
		public SingleBodySourceToolDialog(List<SingleBodySourcePeriodInfo> results)
		{
			Text = Strings.SingleBodySourceTool;
			StartPosition = FormStartPosition.CenterParent;
			var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			list.Columns.Add(Strings.Day, 220);
			list.Columns.Add(Strings.SingleBodySource, 120);
			list.Columns.Add("Coherence", 80);
			foreach (var result in results ?? new List<SingleBodySourcePeriodInfo>())
				list.Items.Add(new ListViewItem(new[] { result.Period.ToString(), result.Status.ToText(), result.Coherence.ToString("0.00") }));
			var ok = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(list);
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}
