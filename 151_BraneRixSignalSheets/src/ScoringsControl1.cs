/*
 * A panel combining the active-scoring summary, the group selection list and a row of action
 * links, each link forwarding to the controller. Link enablement is recomputed in UpdateControls
 * from the model's flags, cloud mode, the workspace's read-only state and whether analysis is
 * running. It runs again on info-model updates, selection refreshes, and analysis start and end.
 * The workspace constructor stores the workspace before calling Initialize, so that the first
 * UpdateControls already sees its read-only and running state.
 */
namespace BraneRix.SignalSheets {
    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonImages;
    using Lorvitor.CommonStrings;
    using Lorvitor.CommonStyles;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using BraneRix.SignalSheets.Controls;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Mode;

    [DesignTimeVisible(false)]
    public partial class ScoringsControl : UserControl {
        private IWorkspace _workspace;
        private ScoringsUIController _controller;
        private ScoringsModel _model;
        private readonly ScoringGroupSelection _selection;
        private readonly ActiveScoringModel _infoModel;

        private static bool InCloudMode {
            get {
                return Constants.Settings.CloudMode != CloudMode.None;
            }
        }

        /// <summary>
        /// Before any model is known, New, Save and Save As are disabled in cloud mode.
        /// UpdateControls refines this later.
        /// </summary>
        public ScoringsControl() {
            InitializeComponent();
            _infoModel = new ActiveScoringModel();
            _selection = new ScoringGroupSelection();

            _actions.NewLink.Click += OnNewScoring;
            _actions.ClearLink.Click += OnClearScoring;
            _actions.DeleteLink.Click += OnDeleteScoring;
            _actions.SaveLink.Click += OnSaveScoring;
            _actions.SaveAsLink.Click += OnSaveScoringAs;
            _actions.ModifyLink.Click += OnModifyActiveScoring;

            _actions.NewLink.Enabled = !InCloudMode;
            _actions.SaveLink.Enabled = !InCloudMode;
            _actions.SaveAsLink.Enabled = !InCloudMode;

            this.Disposed += OnDisposed;
        }

        /// <summary>
        /// Detaching the analysis handlers keeps later analysis events from reaching a disposed
        /// control.
        /// </summary>
        private void OnDisposed (object sender, EventArgs e) {
            if (_workspace != null) {
                _workspace.Analysis.AnalysisStarted -= this.OnUpdated;
                _workspace.Analysis.AnalysisEnded -= this.OnUpdated;
            }
            _workspace = null;
        }

        public ScoringsControl(IWorkspace workspace, ScoringsUIController controller, ScoringsModel model) : this() {
            if (_workspace != null) {
                _workspace.Analysis.AnalysisStarted -= this.OnUpdated;
                _workspace.Analysis.AnalysisEnded -= this.OnUpdated;
            }

            _workspace = workspace;
            Initialize(_workspace.Recording, controller, model);

            _workspace.Analysis.AnalysisStarted += this.OnUpdated;
            _workspace.Analysis.AnalysisEnded += this.OnUpdated;                         
        }

        /// <summary>
        /// A null recording returns at once, leaving the controller, model and subscriptions as
        /// they were.
        /// </summary>
        public void Initialize(IRecording recording, ScoringsUIController controller, ScoringsModel model) {
            if (recording == null) {
                return;
            }

            // Existing handlers are removed before being added again, so repeated Initialize calls
            // do not stack duplicate OnUpdated subscriptions.
            if (_infoModel != null) {
                _infoModel.Updated -= OnUpdated;
            }

            if (_selection != null) {
                _selection.Refreshed -= OnUpdated;
            }

            _controller = controller;
            _model = model;

            // The selection and info model are initialized before the child controls, which read
            // their names and state when they initialize.
            _selection.Initialize(recording, false);
            _infoModel.Initialize(recording);

            _activeScoring.Initialize(_infoModel);

            _infoModel.Updated += OnUpdated;
            _selection.Refreshed += OnUpdated;

            _selectScoringsControl.Initialize(recording, _controller, _selection);

            UpdateControls();
        }

        /// <summary>
        /// BeginInvoke posts to the UI thread without blocking the thread that raised the event.
        /// </summary>
        private void OnUpdated(object sender, EventArgs e) {
            if (InvokeRequired) {
                BeginInvoke(new EventHandler(OnUpdated), new object[] { sender, e });
                return;
            }
            UpdateControls();
        }

        private void UpdateControls() {
            // Unlike OnUpdated, this uses Invoke, which blocks the caller until the UI thread has
            // applied the states.
            if (InvokeRequired) {
                Invoke(new UpdateControlsCallback(UpdateControls));
                return;
            }
            
            bool isReadOnly = (_workspace != null) && _workspace.IsReadOnly;
            bool isRunning = (_workspace != null) && _workspace.AnalysisRunning;

            // Each link needs its model flag and no running analysis. New, Delete, Save and Save
            // As are also disabled in cloud mode, and Save and Save As in a read-only workspace.
            // Example: not in cloud mode, model allows saving, workspace read-only → Save is
            // disabled while Clear still follows its model flag.
            _actions.NewLink.Enabled = !InCloudMode && _model.NewScoringEnabled  && !isRunning;
            _actions.ClearLink.Enabled = _model.ClearScoringEnabled && !isRunning;
            _actions.DeleteLink.Enabled = !InCloudMode && _model.DeleteScoringEnabled  && !isRunning;
            _actions.SaveLink.Enabled = !InCloudMode && _model.SaveScoringEnabled && !isReadOnly && !isRunning;
            _actions.SaveAsLink.Enabled = !InCloudMode && _model.SaveScoringAsEnabled && !isReadOnly && !isRunning;
            _actions.ModifyLink.Enabled = _model.ModifyEnabled && !isRunning;
        }

        private void OnScoringSelectionControlLoad(object sender, EventArgs e) {
        }

        private void OnModifyActiveScoring(object sender, EventArgs e) {
            _controller.Modify();
        }

        private void OnSaveScoringAs(object sender, EventArgs e) {
            _controller.SaveActiveGroupAs();
        }

        private void OnSaveScoring(object sender, EventArgs e) {
            _controller.SaveActiveGroup();
        }

        private void OnDeleteScoring(object sender, EventArgs e) {
            _controller.DeleteActiveGroup();
        }

        private void OnClearScoring(object sender, EventArgs e) {
            _controller.Clear();
        }

        private void OnNewScoring(object sender, EventArgs e) {
            _controller.NewScoring();
        }
    }
}
