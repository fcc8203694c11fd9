// Written from its callers (the class is in no part): the start page sheet that
// LorvitorStartPageSheetPlugin creates. Its page is StartPageControl (the library, the home-page plugins'
// pages and the recording's results); its panels listen to it for marker changes, analysis and playback state.
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel
{
    public class LorvitorStartPageSheet : AppSheet
    {
        private StartPageControl _startPageControl;
        private IRecording _recording;
        private bool _analysisRunning;
        private PlayBackMode _playBackMode;

        public LorvitorStartPageSheet(IWorkspace workspace, string name)
            : base(workspace, name == string.Empty ? Resources.Strings.StartPage : name)
        {
            workspace.LoadingFinished += OnLoadingFinished;
            workspace.NewSignalsAddedToRecording += (s, e) => UpdateViewsWithNewData?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raised when the loaded recording's markers are ready or change.</summary>
        public event EventHandler MarkersChanged;
        public event EventHandler AnalysisRunningStateChanged;
        public event EventHandler PlayBackModeChanged;
        /// <summary>Raised when signals are added to the recording (a recording in progress).</summary>
        public event EventHandler UpdateViewsWithNewData;

        public override ISheetPlugin Plugin { get { return new LorvitorStartPageSheetPlugin(); } }

        public override int GroupCategory { get { return 0; } }

        public override bool IsLoaded { get { return true; } }

        /// <summary>The worker that computes the day plots' traces (their polygon caches) in the background.</summary>
        public BraneRix.UI.Core.Polygons.PolygonFetcherF Fetcher { get; } = new BraneRix.UI.Core.Polygons.PolygonFetcherF();

        /// <summary>True while a home-page plugin's page is shown (set by StartPageControl).</summary>
        public bool MainPageActive { get; set; }

        /// <summary>Whether the recording library can be exported: only while the library page is shown.</summary>
        public bool CanExport { get; private set; }

        public bool IsSleepScoringAvailable { get { return Workspace.IsSleepScoringAvailable; } }

        public bool AnalysisRunning
        {
            get { return _analysisRunning; }
            set
            {
                if (_analysisRunning == value) return;
                _analysisRunning = value;
                AnalysisRunningStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public PlayBackMode PlayBackMode
        {
            get { return _playBackMode; }
            set
            {
                if (_playBackMode == value) return;
                _playBackMode = value;
                PlayBackModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetExportState(bool enabled)
        {
            CanExport = enabled;
        }

        public override Control CreateUI()
        {
            _startPageControl = new StartPageControl(this) { Workspace = Workspace };
            Control = _startPageControl;
            return _startPageControl;
        }

        private void OnLoadingFinished(object sender, RecordingArgs e)
        {
            if (_recording != null)
            {
                _recording.Scorings.Active.MarkerAdded -= OnMarkersChanged;
                _recording.Scorings.Active.MarkerDeleted -= OnMarkersChanged;
                _recording.Scorings.Active.MarkerModified -= OnMarkersChanged;
            }
            _recording = Workspace.Recording;
            if (_recording == null) return;
            _recording.Scorings.Active.MarkerAdded += OnMarkersChanged;
            _recording.Scorings.Active.MarkerDeleted += OnMarkersChanged;
            _recording.Scorings.Active.MarkerModified += OnMarkersChanged;
            OnMarkersChanged(this, EventArgs.Empty);
        }

        private void OnMarkersChanged(object sender, EventArgs e)
        {
            MarkersChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
