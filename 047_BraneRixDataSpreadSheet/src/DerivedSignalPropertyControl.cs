/*
 * Lists a signal column's chain of derived signals and shows the chosen one in a property grid.
 * When the control loads, it takes the editor's active column and, if that column is a
 * SignalColumn, walks from its signal down through each derived signal's first source, adding each
 * one to the list box. Selecting a list entry puts that signal object into the grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    [DesignTimeVisible(false)]
    public partial class DerivedSignalPropertyControl : UserControl
    {
        private DerivedSignalsPropertyEditor _editor;

        public DerivedSignalPropertyControl(DerivedSignalsPropertyEditor editor)
        {
            InitializeComponent();
            _editor = editor;
        }

        private void DerivedSignalFormattingControl_Load(object sender, EventArgs e)
        {
            if (_editor != null && _editor.ActiveColumn != null)
            {
                SignalColumn column = _editor.ActiveColumn as SignalColumn;
                if (column != null)
                {
                    ProcessSignal(column.Signal);
                }
            }
        }

        /// <summary>
        /// Recursion stops at the first signal that is not an IDerivedSignal, and that signal is
        /// not listed. Only Sources[0] is followed, so a signal with several sources shows just its
        /// first branch. Example: derived A built from derived B, built from plain C, lists A then
        /// B.
        /// </summary>
        private void ProcessSignal(ISignal signal)
        {
            if (signal is IDerivedSignal)
            {
                _derivedSignals.Items.Add(signal);
                ISourceSignal sourceSignal = signal as ISourceSignal;
                if (sourceSignal != null && sourceSignal.Sources.Length > 0)
                {
                    ProcessSignal(sourceSignal.Sources[0]);
                }
            }
        }

        /// <summary>
        /// With nothing selected, SelectedIndex is -1 and the grid keeps showing its previous
        /// object.
        /// </summary>
        private void _derivedSignals_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_derivedSignals.SelectedIndex >= 0)
            {
                _derivedSignalPropertyGrid.SelectedObject = _derivedSignals.SelectedItem;
            }
        }
    }
}
