/*
 * Edit panel for the bout format held by a SignalGridBoutEditor. On load it fills two combo boxes
 * with relation and processing-mode captions, then copies the format's marker type labels,
 * relation, processing mode and trim flag into the controls. ApplyChanges writes the combo
 * selections and the check box back to the format and raises its change notification. Marker types
 * are only displayed. Enum values and list positions are translated by hand, so the caption order
 * in the Load handler, the two ToIndex methods and the switches in ApplyChanges must stay in step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;

namespace BraneRix.DataSpreadSheet
{
    [DesignTimeVisible(false)]
    public partial class SignalGridBoutEditorUI : UserControl
    {
        IWorkspace _workspace;
        SignalGridBoutEditor _editor;
        /// <summary>
        /// Until Load runs, the combo boxes are empty and unselected. Without this flag,
        /// ApplyChanges would still copy the unloaded check box's false into Trim.
        /// </summary>
        bool _hasLoaded = false;

        public SignalGridBoutEditorUI(SignalGridBoutEditor editor, IWorkspace workspace)
        {
            InitializeComponent();
            _editor = editor;
            _workspace = workspace;
        }

        private void SignalGridMarkerEditorUI_Load(object sender, EventArgs e)
        {
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationOverlaps);
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationStartsin);
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationEndsIn);
            _filterMethodComnoBox.Items.Add(Resources.Strings.RelationLiesWithin);

            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeCount);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeIndex);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeAverageDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeMinimumDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeMaximumDuration);
            _processingMethodComboBox.Items.Add(Resources.Strings.ProcessingModeSDDuration);

            // This must run after the items exist, because setting SelectedIndex past the end of
            // an empty combo box throws ArgumentOutOfRangeException.
            UpdateProperties();

            _hasLoaded = true;
        }

        /// <summary>
        /// Looks up each marker type in the application's event types and joins their labels with
        /// ", ", skipping types that are not found. Example: labels A and B give "A, B". TrimEnd
        /// removes every trailing comma and space, including any that end the last label itself.
        /// </summary>
        private void UpdateProperties()
        {
            string markerTypeString = string.Empty;
            foreach (MarkerType markerType in _editor.BoutFormat.Types)
            {
                IEventType eventType = _workspace.Application.Events.Types[markerType];
                if (eventType != null)
                {
                    markerTypeString += eventType.Properties.Label + ", ";
                }
            }

            _markersTextBox.Text = markerTypeString.TrimEnd(new char[] { ',', ' ' } );
            _filterMethodComnoBox.SelectedIndex = RelationToIndex(_editor.BoutFormat.Relation); 
            _processingMethodComboBox.SelectedIndex = ProcessingToIndex(_editor.BoutFormat.Processing);
            _trimCheckBox.Checked = _editor.BoutFormat.Trim;
        }

        /// <summary>
        /// Count, and any mode without a case, maps to position 0. Coverage has no entry in the
        /// list, so it also shows as Count.
        /// </summary>
        private int ProcessingToIndex(MarkerProcessingMode markerProcessingMode)
        {
            int index = 0;
            switch (markerProcessingMode)
            {
                case MarkerProcessingMode.Index:
                    index = 1;
                    break;
                case MarkerProcessingMode.Duration:
                    index = 2;
                    break;
                case MarkerProcessingMode.AverageDuration:
                    index = 3;
                    break;
                case MarkerProcessingMode.MinimumDuration:
                    index = 4;
                    break;
                case MarkerProcessingMode.MaximumDuration:
                    index = 5;
                    break;
                case MarkerProcessingMode.SDDuration:
                    index = 6;
                    break;
            }

            return index;
        }

        /// <summary>
        /// Overlaps, and any relation without a case, maps to position 0, the first caption added
        /// in the Load handler.
        /// </summary>
        private int RelationToIndex(Relation relation)
        {
            int index = 0;
            switch (relation)
            {
                case Relation.StartsIn:
                    index = 1;
                    break;
                case Relation.EndsIn:
                    index = 2;
                    break;
                case Relation.LiesWithin:
                    index = 3;
                    break;
            }

            return index;
        }

        /// <summary>
        /// Nothing is written until Load has run. Each combo box is applied only when it has a
        /// selection, and its position is mapped back through a switch that mirrors the ToIndex
        /// methods; position 0 or an unmatched value means Overlaps or Count. Trim is always
        /// written. The final RaisePropertyChanged notifies listeners after all three settings are
        /// in place.
        /// </summary>
        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                if (_filterMethodComnoBox.SelectedIndex >= 0)
                {
                    Relation relation = Relation.Overlaps;
                    switch (_filterMethodComnoBox.SelectedIndex)
                    {
                        case 1:
                            relation = Relation.StartsIn;
                            break;

                        case 2:
                            relation = Relation.EndsIn;
                            break;

                        case 3:
                            relation = Relation.LiesWithin;
                            break;
                    }

                    _editor.BoutFormat.Relation = relation;
                }

                if (_processingMethodComboBox.SelectedIndex >= 0)
                {
                    MarkerProcessingMode processingMode = MarkerProcessingMode.Count;
                    switch (_processingMethodComboBox.SelectedIndex)
                    {
                        case 1:
                            processingMode = MarkerProcessingMode.Index;
                            break;
                        case 2:
                            processingMode = MarkerProcessingMode.Duration;
                            break;

                        case 3:
                            processingMode = MarkerProcessingMode.AverageDuration;
                            break;

                        case 4:
                            processingMode = MarkerProcessingMode.MinimumDuration;
                            break;

                        case 5:
                            processingMode = MarkerProcessingMode.MaximumDuration;
                            break;

                        case 6:
                            processingMode = MarkerProcessingMode.SDDuration;
                            break;
                    }

                    _editor.BoutFormat.Processing = processingMode;
                }

                _editor.BoutFormat.Trim = _trimCheckBox.Checked;

                _editor.BoutFormat.RaisePropertyChanged();
            }
        }
    }
}
