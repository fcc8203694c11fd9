/*
 * Form for a statistics format. On Load it fills the relation and processing combos with fixed
 * lists, shows the current marker types as a comma-separated list of labels in a read-only box,
 * and selects the current settings. ApplyChanges writes relation, processing mode and trim back
 * into the editor's format and raises its change notification; the marker list is only displayed
 * here. Nothing is written until Load has run.
 */
using Lorvitor.ApplicationModel;
using static Lorvitor.ComponentModel.Period;
using System.Windows.Forms;

using MarkerProcessingMode = BraneRix.DataSpreadSheet.MarkerProcessingMode;
namespace BraneRix.MarkerGridSheet.Formats
{
    public partial class MarkerStatisticsFormatUI : UserControl
    {
        private readonly MarkerStatisticsFormatEditor _editor;
        private bool _hasLoaded;
        /// <summary>
        /// Used only to look up display labels for the marker types.
        /// </summary>
        private readonly IWorkspace _workspace;

        public MarkerStatisticsFormatUI(MarkerStatisticsFormatEditor editor, IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            _editor = editor;
        }

        internal void ApplyChanges()
        {
            if (!_hasLoaded)
            {
                return;
            }

            if (_filterMethodComnoBox.SelectedIndex >= 0)
            {
                // The index is cast straight to Relation, so the four items added in Load must
                // stay in the enum's order.
                _editor.MarkerFormat.Relation = (Relation) _filterMethodComnoBox.SelectedIndex;
            }

            if(_processingMethodComboBox.SelectedIndex >= 0)
            {
                _editor.MarkerFormat.Processing = (MarkerProcessingMode)_processingMethodComboBox.SelectedIndex;
            }

            _editor.MarkerFormat.Trim = _trimCheckBox.Checked;

            _editor.MarkerFormat.RaisePropertyChanged();
        }

        private void UpdateProperties()
        {
            string markers = string.Empty;
            foreach (var marker in _editor.MarkerFormat.MarkerTypes)
            {
                // When the lookup returns null, that marker type is left out of the text.
                var et = _workspace.Application.Events.Types[marker];
                if (et != null) { markers += et.Properties.Label +", ";}
            }

            // Removes the trailing separator; for example, labels A and B build "A, B, ", which
            // becomes "A, B".
            _markersTextBox.Text = markers.TrimEnd(new[]{',',' '});
            _filterMethodComnoBox.SelectedIndex = (int) _editor.MarkerFormat.Relation;
            _processingMethodComboBox.SelectedIndex = (int)_editor.MarkerFormat.Processing;
            _trimCheckBox.Checked = _editor.MarkerFormat.Trim;
        }

        private void MarkerIdentityFormatUI_Load(object sender, System.EventArgs e)
        {
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationOverlaps);
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationStartsin);
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationEndsIn);
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationLiesWithin);

            // Eight items whose positions are cast to MarkerProcessingMode in ApplyChanges and
            // read back from it in UpdateProperties, so their order must match the enum.
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeCount);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeIndex);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeCoverage);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeAverageDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeMinimumDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeMaximumDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeSDDuration);
            UpdateProperties();
            _hasLoaded = true;
        }
    }
}
