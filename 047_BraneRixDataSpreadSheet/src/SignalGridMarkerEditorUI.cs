using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataSpreadSheet.Resources;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    [DesignTimeVisible(false)]
    public partial class SignalGridMarkerEditorUI : UserControl
    {
        private IWorkspace _workspace;
        private SignalGridMarkerEditor _editor;
        private bool _hasLoaded;

        public SignalGridMarkerEditorUI(SignalGridMarkerEditor editor, IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            _editor = editor;
        }

        private void SignalGridMarkerEditorUI_Load(object sender, System.EventArgs e)
        {
            // This order must match the numeric values of Relation, because SelectedIndex is cast
            // to and from the enum.
            _filterMethodComnoBox.Items.Add(Strings.RelationOverlaps);
            _filterMethodComnoBox.Items.Add(Strings.RelationStartsin);
            _filterMethodComnoBox.Items.Add(Strings.RelationEndsIn);
            _filterMethodComnoBox.Items.Add(Strings.RelationLiesWithin);

            // These eight entries must follow the numeric order of MarkerProcessingMode, for the
            // same reason as the relation list.
            _processingMethodComboBox.Items.Add(Strings.ProcessingModeCount);
            _processingMethodComboBox.Items.Add(Strings.ProcessingModeIndex);
            _processingMethodComboBox.Items.Add(Strings.ProcessingModeDuration);

            _processingMethodComboBox.Items.Add(Strings.ProcessingModeCoverage);
            _processingMethodComboBox.Items.Add(Strings.ProcessingModeAverageDuration);
            _processingMethodComboBox.Items.Add(Strings.ProcessingModeMinimumDuration);
            _processingMethodComboBox.Items.Add(Strings.ProcessingModeMaximumDuration);
            _processingMethodComboBox.Items.Add(Strings.ProcessingModeSDDuration);

            // Controls are filled before _hasLoaded is set, so ApplyChanges before Load writes
            // nothing back.
            UpdateProperties();
            _hasLoaded = true;
        }

        /// <summary>
        /// Marker types with no matching event type are left out of the text. For example, labels
        /// "A" and "B" give "A, B".
        /// </summary>
        private void UpdateProperties()
        {
            string markers = string.Empty;
            foreach(MarkerType type in _editor.MarkerFormat.MarkerTypes)
            {
                IEventType eventType = _workspace.Application.Events.Types[type];
                if (eventType != null)
                {
                    markers += eventType.Properties.Label + ", ";
                }
            }

            // This removes the trailing separator. The text is empty when no type resolves.
            _markersTextBox.Text = markers.TrimEnd(new char[] { ',', ' ' });

            _filterMethodComnoBox.SelectedIndex = (int)_editor.MarkerFormat.Relation;
            _processingMethodComboBox.SelectedIndex = (int)_editor.MarkerFormat.Processing;
            _trimCheckBox.Checked = _editor.MarkerFormat.Trim;
        }

        /// <summary>
        /// A combo index of -1, meaning nothing is selected, leaves that setting unchanged.
        /// </summary>
        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                if (_filterMethodComnoBox.SelectedIndex >=0)
                {
                    _editor.MarkerFormat.Relation = (Lorvitor.ComponentModel.Period.Relation)_filterMethodComnoBox.SelectedIndex;
                }

                if (_processingMethodComboBox.SelectedIndex >= 0)
                {
                    _editor.MarkerFormat.Processing = (MarkerProcessingMode)_processingMethodComboBox.SelectedIndex;
                }

                _editor.MarkerFormat.Trim = _trimCheckBox.Checked;

                _editor.MarkerFormat.RaisePropertyChanged();
            }
        }
    }

#if BOUT_MARKER_EDITOR
      /// <summary>
      /// Editor page shown only for columns that carry a BoutFormat.
      /// </summary>
      public class SignalGridMarkerEditor : SignalGridEditor
    {
        private SignalGridMarkerEditorUI _control;

        public SignalGridMarkerEditor() : base() { }

        protected override bool IsVisible(Column column)
        {
            return column.HasFormat(typeof(BoutFormat));
        }

        public BoutFormat MarkerFormat
        {
            // This is null when there is no active column or the column has no BoutFormat.
            get { return (this.ActiveColumn != null) ? this.ActiveColumn.GetFormat(typeof(BoutFormat)) as BoutFormat : null; }
        }

        public override string Name
        {
            get { return Strings.SignalGridMarkerEditorName; }
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new SignalGridMarkerEditorUI(this, workspace);
            return _control;
        }

        /// <summary>
        /// CreateUI must have run first, since it sets _control.
        /// </summary>
        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }
    }
#endif
}
