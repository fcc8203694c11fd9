// Written from their callers: ViewBarHolder's floating tool window (ToolWindowForm) and
// the dialog SignalSheetContainer shows for an event type's custom properties before a marker of it is scored
// (EventCustomPropertyDialog: one text box per property).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Controls
{
	public class ToolWindowForm : Form
	{
		public ToolWindowForm()
		{
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}
	}

	public class EventCustomPropertyDialog : Form
	{
		private readonly IEventType _type;
		private readonly List<TextBox> _boxes = new List<TextBox>();

		public EventCustomPropertyDialog(IEventType type)
		{
			_type = type;
			Text = type.Properties.Label;
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
			foreach (IEventPropertyTemplate property in type.Properties.CustomProperties) {
				table.Controls.Add(new Label { Text = property.Label, AutoSize = true });
				var box = new TextBox();
				_boxes.Add(box);
				table.Controls.Add(box);
			}
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			table.Controls.Add(ok);
			AcceptButton = ok;
			Controls.Add(table);
		}

		/// <summary>The entered values, one marker property per template.</summary>
		public MarkerProperty[] GetProperties()
		{
			return _type.Properties.CustomProperties.Select((p, i) => new MarkerProperty(p.Name, p.Label, p.Unit, _boxes[i].Text)).ToArray();
		}
	}
}
