/*
 * Shows two respiratory indices, AHI and oximetry ODI, in a severity indicator inside a titled
 * info panel, each averaged over the workspace's days. The Workspace and Sheet properties attach
 * event handlers. Workspace load, analysis end, active period changes and sheet marker changes all
 * call RefreshControl, which debounces them and then recomputes through UpdateParameters.
 * UpdateParameters also runs on every paint and raises OnStartCalculation afterwards. The analysis
 * handlers write the sheet's AnalysisRunning flag, so Sheet must be set before analysis events
 * arrive.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 

using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Themes;

namespace BraneRix.PelmeRel
{
    public partial class RespiratoryIndicesPanel : UserControl
    {
        private IWorkspace _workspace;
        private LorvitorStartPageSheet _sheet;
        /// <summary>
        /// Shared by every refresh trigger, so a burst of events within the delay leads to one
        /// recompute.
        /// </summary>
        private readonly DebounceDispatcher _refreshControlDebounceDispatcher;

        public RespiratoryIndicesPanel()
        {
            InitializeComponent();

            _infoPanel.Title = Strings.RespiratoryIndices;
            _contentPanel.Visible = true;
            _contentPanel.BringToFront();

            _refreshControlDebounceDispatcher = new DebounceDispatcher();
        }

        public void DrawTo(Graphics canvas)
        {
            _infoPanel.DrawTo(canvas);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Values are recomputed on each repaint, with no check on workspace load state or
            // sheet visibility.
            UpdateParameters();
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {               
                // Assigning the same workspace again does nothing, so handlers are never attached
                // twice.
                if (_workspace != value)
                {                   
                    if (_workspace != null)
                    { UnwireWorkspace(); }
                    _workspace = value;
                    if (_workspace != null)
                    {
                        // An unloaded workspace gets only a LoadingFinished handler; wiring and
                        // the first refresh wait until loading ends.
                        if(_workspace.IsLoaded)
                        {WireWorkspace();
                        this.RefreshControl();
                        }
                        else
                        { _workspace.LoadingFinished += OnWorkspaceLoadingFinished; }                       
                    }                  
                }
            }
        }

        private void OnWorkspaceLoadingFinished(object sender,RecordingArgs e)
        {
            // The handler removes itself, so it runs once per assigned workspace.
            _workspace.LoadingFinished -=   OnWorkspaceLoadingFinished;
           
            WireWorkspace();
            // While analysis is running the refresh is skipped; the AnalysisEnded handler
            // refreshes once analysis finishes.
            if (!_workspace.AnalysisRunning)
                this.RefreshControl();
        }

        public LorvitorStartPageSheet Sheet
        {
            get { return _sheet; }
            set
            {                
                // Detaches from the previous sheet first, so only the current sheet's marker
                // changes trigger refreshes.
                if (_sheet != null)
                {   _sheet.MarkersChanged -= new EventHandler(OnSheetMarkerDataReady);}
                _sheet = value;
                if (_sheet != null)
                {   _sheet.MarkersChanged += new EventHandler(OnSheetMarkerDataReady);}                
            }
        }
        private void OnSheetMarkerDataReady (object sender, EventArgs e)
        {
            this.RefreshControl();
        }

        private void WireWorkspace()
        {
            _workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
            _workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
            _workspace.Periods.ActivePeriodChanged    += OnWorkspaceActivePeriodChanged;

            // hook to WorkspaceClosed
            _workspace.Closing += _workspace_Closing;
        }

        private void OnWorkspaceActivePeriodChanged(object sender, EventArgs e)
        {
            RefreshControl();
        }

        // Keep track of closed workspace
        private void _workspace_Closing(object sender, WorkspaceArgs e)
        {
            // unsubscribe from the closing event if client is not reponsible for the close
            e.Workspace.Closing -= _workspace_Closing;

            // Going through the property runs UnwireWorkspace; after that, parameter lookups
            // return NaN.
            Workspace = null;
        }

        internal void InvalidateContent()
        {
            UpdateParameters();
        }
       
        private void UnwireWorkspace()
        {
            _workspace.LoadingFinished   -= OnWorkspaceLoadingFinished;
            _workspace.Closing -= _workspace_Closing;

            // WireWorkspace runs only for a loaded workspace, so the analysis handlers are removed
            // only in that case.
            if (_workspace.IsLoaded)
            {
                _workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
                _workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
            }
            // Removing a delegate that was never added is a no-op for .NET events, so this runs
            // even if wiring never happened.
            _workspace.Periods.ActivePeriodChanged -= OnWorkspaceActivePeriodChanged;
        }

        #region Analysis Started/Ended

        private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
        {
            // Analysis events may come from a worker thread; BeginInvoke queues the work on the UI
            // thread without blocking the sender.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(AnalysisEnded), null);
            }
            else
            {
                AnalysisEnded();
            }
        }

        private void AnalysisEnded()
        {
            _sheet.AnalysisRunning = false;
            RefreshControl();
        }

        private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(AnalysisStarted), null);
                return;
            }

            AnalysisStarted();
        }

        private void AnalysisStarted()
        {
            _sheet.AnalysisRunning = true;
        }
        #endregion

        public void UpdateParameters()
        {
            // Re-posts itself to the UI thread, because the indicator control may only be touched
            // there.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(UpdateParameters), null);
                return;
            }

            // Any failure while reading parameters is swallowed, so the indicator keeps its
            // previous values.
            try
            {
                _severityIndicatorControl.AHIValue = GetParameterValue("AHI");
                _severityIndicatorControl.ODIValue = GetParameterValue("OximetryODI");

            }
            catch { }

            // Raised after every update, including one where reading the values failed.
            OnStartCalculation?.Invoke(this, EventArgs.Empty);
        }
              
        private float GetParameterValue(string alias)
        {
            // Returns NaN when there is no workspace or the alias is not a known parameter.
            IParameter param = _workspace?.Application.Parameters.Get(alias);
            if (param == null) return float.NaN;

            double value = double.NaN; // initial value for the average operation
            // get parameter value per period and calculate the average of all days
            var days = _workspace.GetDays();
            // Each day adds its value divided by the day count, so days at 10 and 20 contribute 5
            // and 10. With no days the loop never runs and the result stays NaN.
            foreach (var day in days)
            {
                var interpreter = _workspace.StatsInterpreterIn(day);
                value = value.AddNanSafe((double)param.GetValue(interpreter) / days.Count);
            }

            return (float)value;
        }
        #region RefreshControl

        private void RefreshControl()
        {
            this.InvokeIfRequired(() => { 
                // The check inside runs only after 400 ms without a new call, so it sees the state
                // at that moment rather than at the time of the trigger.
                _refreshControlDebounceDispatcher.Debounce(400, (p) =>
                {
                    // Recompute only when the workspace is loaded and the sheet is visible;
                    // otherwise the refresh is dropped.
                    if (_workspace != null && _sheet != null && _workspace.IsLoaded && _sheet.IsVisible)
                    {
                        InvalidateContent();
                    }
                });
            });
        }
        #endregion RefreshControl

        public event EventHandler OnStartCalculation;
    }
}
