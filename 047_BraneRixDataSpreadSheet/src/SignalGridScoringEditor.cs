/*
 * Provides the property page for columns carrying a ScoringFormat. The editor decides visibility
 * and creates the page; the page copies the format into its controls on Load and writes them back
 * in ApplyChanges. CreateUI must run before ApplyChanges, since the editor forwards to the control
 * it stored.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataSpreadSheet.Resources;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    public class SignalGridScoringEditor : SignalGridEditor
    {
        private SignalGridScoringEditorUI _control;


        public SignalGridScoringEditor() : base() { }

        public ScoringFormat ScoringFormat
        {
            // Null when there is no active column or the column has no ScoringFormat.
            get { return (this.ActiveColumn != null) ? this.ActiveColumn.GetFormat(typeof(ScoringFormat)) as ScoringFormat : null; }
        }

        protected override bool IsVisible(Column column)
        {
            return column.HasFormat(typeof(ScoringFormat));
        }

        public override string Name
        {
            get { return Strings.SignalGridScoringEditorName; }
        }

        public override UserControl CreateUI(IWorkspace workspace)
        {
            _control = new SignalGridScoringEditorUI( this, workspace);
            return _control;
        }

        public override void ApplyChanges()
        {
            _control.ApplyChanges();
        }
    }

    [DesignTimeVisible(false)]
    public partial class SignalGridScoringEditorUI : UserControl
    {
        private SignalGridScoringEditor _editor;
        private IWorkspace _workspace;
        private bool _hasLoaded;

        public SignalGridScoringEditorUI(SignalGridScoringEditor editor, IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            _editor = editor;
        }

        private void SignalGridScoringEditorUI_Load(object sender, System.EventArgs e)
        {
            // With no workspace nothing is filled and _hasLoaded stays false, so ApplyChanges
            // later writes nothing.
            if (_workspace != null) {
                foreach (IEventGroup group in _workspace.Application.Events.Groups)
                {
                    if (group.HasScoringEvents)
                    {
                        _scoringGroupcomboBox.Items.Add(group);
                        // Only groups with scoring events are listed, and the current group is
                        // preselected by reference, so if it is not among them no item is
                        // selected.
                        if (group == _editor.ScoringFormat.Group) _scoringGroupcomboBox.SelectedItem = group;
                    }
                }

                _showAsNumbersCheckBox.Checked = _editor.ScoringFormat.ShowAsNumbers;
                _showMostCommonSleepStageButton.Checked = _editor.ScoringFormat.ShowMostCommonSleepStage;
                // The two radio buttons stand for one flag; the first-stage button is its inverse
                // and is never read back.
                _showFirstSleepStageButton.Checked = !_editor.ScoringFormat.ShowMostCommonSleepStage;
                _hasLoaded = true;
            }
        }
        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                // With no selection, SelectedItem is null and the format's group becomes null.
                _editor.ScoringFormat.Group =_scoringGroupcomboBox.SelectedItem as IEventGroup;
                _editor.ScoringFormat.ShowAsNumbers = _showAsNumbersCheckBox.Checked;
                _editor.ScoringFormat.ShowMostCommonSleepStage = _showMostCommonSleepStageButton.Checked;
                _editor.ScoringFormat.RaisePropertyChanged();
            }
        }
    }
}
