/*
 * Editor page that offers the derived-signal view for signal columns. CreateUI builds a
 * DerivedSignalPropertyControl bound to this editor, IsVisible admits only SignalColumn instances,
 * and ApplyChanges writes nothing back.
 */
using System.Windows.Forms;

using Lorvitor.ApplicationModel;

namespace BraneRix.DataSpreadSheet
{
    public class DerivedSignalsPropertyEditor : SignalGridEditor
    {
        DerivedSignalPropertyControl _control;

        public override string Name
        {
            get { return Resources.Strings.DerivedSignals; }
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            // Each call replaces the stored control with a new one bound to this editor.
            _control = new DerivedSignalPropertyControl(this);
            return _control;
        }

        protected override bool IsVisible(Column column)
        {
            if (column is SignalColumn)
            {
                return true;
            }

            return false;
        }

        public override void ApplyChanges()
        {
        }
    }
}
