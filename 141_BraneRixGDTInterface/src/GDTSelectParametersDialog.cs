// Written from its callers (from its caller GDTOptionsControl): the dialog that picks the parameters
// whose values a result file carries. It lists the application's parameters by label, ticks those given,
// and hands back the ticked ones' definitions (what GDTDataExchange.ExportParameters looks them up by).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.GDTInterface
{
    public class GDTSelectParametersDialog : Form
    {
        private readonly CheckedListBox _parametersListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public GDTSelectParametersDialog(IApplication application, string[] selectedParameters)
        {
            Text = Lorvitor.CommonStrings.Strings.GDT_SelectExportParameters;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = Lorvitor.CommonStrings.Strings.Cancel, DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Lorvitor.CommonStrings.Strings.OK, DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_parametersListBox);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            _parametersListBox.DisplayMember = nameof(IParameter.Label);
            if (application?.Parameters != null)
            {
                foreach (IParameter parameter in application.Parameters)
                {
                    _parametersListBox.Items.Add(parameter, selectedParameters.Contains(parameter.Definition));
                }
            }
        }

        internal string[] GetExportedParameters()
        {
            return _parametersListBox.CheckedItems.Cast<IParameter>().Select(p => p.Definition).ToArray();
        }
    }
}
