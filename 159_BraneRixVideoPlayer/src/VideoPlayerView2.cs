/*
 * Tool-view plugin that holds at most one VideoControl at a time and ties it to a signal sheet.
 * CreateUI builds the control once and reuses it until the control is disposed, at which point the
 * Disposed handler clears the field. SetSignalSheet moves the sheet subscriptions from one sheet
 * to the next. Through them, time-marker and axis changes push an absolute time to the renderers,
 * and play-mode changes switch their rendering mode. The IVideoRenderers members forward to the
 * control and do nothing while it does not exist.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using SystemUtilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;

namespace BraneRix.VideoPlayer
{
    /// <summary>
    /// Creates UI, contains VideoControl. Used to display or create new VideoControl
    /// </summary>
    public class VideoPlayerView2 : ToolViewPlugin, IVideoRenderers
    {
        private VideoControl _videoControl;
        private ISignalSheet _sheet;
        private static ILog _logger = LogManager.GetLogger(typeof(VideoPlayerView2));
        /// <summary>
        /// Read through StartFloating and changed only by the Enable and Disable overrides; Clone
        /// carries it over to the new view.
        /// </summary>
        private bool _startFloating = false;

        public override System.Windows.Forms.Control Control => _videoControl;

        public override bool StartFloating => _startFloating;
        public override void EnableStartFloating() => _startFloating = true;
        public override void DisableStartFloating() => _startFloating = false;
        public override bool SingleInstance => true;

        public override Control CreateUI(IWorkspace workspace)
        {
            if (_videoControl == null)
            {
                _logger.Debug("Creating video control");
                _videoControl = new VideoControl(workspace);
                // Clearing the field on disposal lets the next CreateUI build a new control
                // instead of returning a disposed one.
                _videoControl.Disposed += _videoControl_Disposed;
            }
            else
            {
                _logger.Debug("Video control already created");
            }
            return _videoControl;
        }
        public override Control CreateUI(ISignalSheet sheet)
        {
            // The control is built or reused for the sheet's workspace before the sheet is
            // attached, so the time and mode handlers find a control.
            CreateUI(sheet.Workspace);
            SetSignalSheet(sheet);
            return _videoControl;
        }

        private void _videoControl_Disposed(object sender, EventArgs e)
        {
            _videoControl = null;
        }

        /// <summary>
        /// Sets the signal sheet, subscribes to the TimeMarkerChanged event of the sheet timeaxis and sheet AxisTimeChanges to get the playback position.
        /// Also subscribes to the Sheet PlayerModeChanged, to change the renderingmode.
        /// </summary>
        /// <param name="sheet">The sheet to subscribe to</param>
        private void SetSignalSheet(ISignalSheet sheet)
        {
            // Detaches from the previous sheet first, so switching sheets or passing null leaves
            // no handlers on the old sheet.
            if (_sheet != null)
            {
                _sheet.PlayBackModeChanged -= OnPlayModeChanged;
                _sheet.TimeAxis.TimeMarkerChanged -= OnTimeMarkerChanged;
                _sheet.TimeAxis.DelayedAxisTimeChanged -= OnAxisTimeChanged;
            }

            _sheet = sheet;
            if (_sheet != null)
            {
                _sheet.PlayBackModeChanged += OnPlayModeChanged;
                _sheet.TimeAxis.TimeMarkerChanged += OnTimeMarkerChanged;
                _sheet.TimeAxis.DelayedAxisTimeChanged += OnAxisTimeChanged;
            }
            // The view is visible only while a sheet is attached.
            IsVisible = _sheet != null;
        }

        public override void SheetActivated()
        {
            if (_videoControl == null)
                return;
            // Only the active sheet of its workspace triggers channel building.
            if (_sheet != null && _sheet == _sheet.Workspace.ActiveSheet)
            {
                _videoControl.SheetActivated();
            }
        }

        public override void OnClosing()
        {
            base.OnClosing();
            // Passing null detaches from the sheet and hides the view.
            SetSignalSheet(null);
        }

        /// <summary>
        /// Gets the new time and calls SetCurrentTime
        /// </summary>
        private void OnAxisTimeChanged(object sender, AxisTimeArgs e)
        {
            // Axis and marker changes compute the time the same way from the current sheet,
            // ignoring the event argument.
            OnTimeMarkerChanged(this, e);
        }

        /// <summary>
        /// Gets the new time and calls SetCurrentTime
        /// </summary>
        private async void OnTimeMarkerChanged(object sender, EventArgs e)
        {
            // The marker is an offset from the axis' lower bound: Low 10:00:00 plus a marker of 5
            // seconds gives 10:00:05.
            var newTime = _sheet.TimeAxis.Low.Add(_sheet.TimeAxis.TimeMarker);
            // In an async void handler, an exception from this call is not passed back to whoever
            // raised the event.
            await SetCurrentTimeAsync(newTime);
        }

        private async Task SetCurrentTimeAsync(DateTime newTime)
        {
            if (_videoControl?.Renderers == null)
                return;
            await _videoControl.Renderers.SetSyncTimeAsync(newTime);
        }

        private async void OnPlayModeChanged(object sender, EventArgs e)
        {
            if (_videoControl?.Renderers == null)
                return;
            // A recording device takes priority over playback mode. Recording mode is used only
            // for real-time playback, and every other case sends Unknown.
            var mode = RenderingMode.Unknown;
            if (_sheet.Workspace.CurrentDevice != null && _sheet.Workspace.CurrentDevice.IsRecording())
            {
                mode = RenderingMode.Live;
            }
            else if (_sheet.PlayBackMode == PlayBackMode.PlayRealTime)
            {
                mode = RenderingMode.Recording;
            }
            await _videoControl.Renderers.SetRenderingModeAsync(mode);
        }

        /// <summary>
        /// No PropertyBag for now.
        /// </summary>
        public override PropertyBag Properties
        {
            get { return null; }
            set { }
        }

        public override string ID => "BraneRix.VideoPlayer2";

        public override string Name => Strings.VideoPlayer;

        public override Version Version => new Version(2, 0, 0);

        public override object Clone()
        {
            var view = new VideoPlayerView2();
            // The clone shares the same VideoControl and subscribes its own Disposed handler, so
            // both views drop the reference when it is disposed.
            view._videoControl = this._videoControl;
            if (view._videoControl != null)
                view._videoControl.Disposed += view._videoControl_Disposed;
            if (StartFloating)
            {
                view.EnableStartFloating();
            }

            return view;
        }

        public override Size DefaultSize => new Size(500, 300);

        public override LicensingStatus Licensing
        {
            get
            {
                try
                {
                    // Constructing with a null workspace skips all setup, so this probe only
                    // checks whether construction and disposal throw a LicenseException.
                    var videoControl = new VideoControl(null);
                    videoControl.Dispose();
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
                return LicensingStatus.HasValidLicense;
            }
        }

        protected override void OwnerSheetChanged()
        {
            SetSignalSheet(OwnerSheet);
        }

        public override void SingleInstanceShown()
        {
            SetSignalSheet(OwnerSheet);
        }

        public IVideoRenderer CreateOnlineRenderer(IDevice device, Int32 channelNumber)
        {
            if (_videoControl == null)
            {
                _logger.Debug("Trying to create online renderer before creating video control");
                return null;
            }
            return _videoControl.CreateOnlineRenderer(device, channelNumber);
        }

        /// <summary>
        /// Triggers playback channel building in the control and returns null rather than a
        /// renderer.
        /// </summary>
        public IVideoRenderer CreatePlaybackRenderer()
        {
            if (_videoControl == null)
                return null;
            _videoControl.SheetActivated();
            return null;
        }

        /// <summary>
        /// Gets rid of all existing renderers.
        /// </summary>
        public void Clear()
        {
            if (_videoControl == null)
                return;
            // Clears the renderers of the control's workspace in the shared static map, which also
            // affects any other control on the same workspace.
            _videoControl.ClearRenderers();
        }
    }
}
