// Written from its caller PTTToolDialog; no part holds this older form, which takes the recording's
// signals): lists the signals by label and hands back the one chosen.
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.PSGPTT
{
    internal class SelectSignalDialog : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };
        private readonly ISignal[] _signals;

        /// <param name="helpId">the help topic of the caller's choice (the dialog shows no help)</param>
        public SelectSignalDialog(ISignals signals, int helpId)
        {
            _signals = signals.ToArray();
            _list.Items.AddRange(_signals.Select(s => (object)s.Info.Label).ToArray());
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { _list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            _list.DoubleClick += (s, e) => { if (SelectedSignal != null) DialogResult = DialogResult.OK; };
        }

        /// <summary>The chosen signal, null while none is chosen.</summary>
        public ISignal SelectedSignal { get { return _list.SelectedIndex < 0 ? null : _signals[_list.SelectedIndex]; } }
    }
}
