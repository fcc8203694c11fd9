/*
 * Copies a set of video files into the recording's storage directory on a background thread,
 * showing a percentage and letting the user cancel. On load it builds one source and destination
 * path per file entry and adds a media part for each destination to a single channel, then starts
 * the worker. The worker runs the file copy, and the copy's progress callback both reports
 * percentages and carries cancellation back into the copy. On completion, a cancelled import may
 * delete every destination at the user's choice; parts whose file is missing are then dropped, and
 * the channel and video index are updated unless the user chose deletion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using Lorvitor.VideoUtilitiesFW;

using VidGrab;

namespace BraneRix.UI.Forms.Controls.VideoImport
{
    public class ImportVideoProgressDialog : Form
    {
        private readonly VideoImportBridge _bridge;
        private IContainer components;
        private VideoGrabber _videoGrabber;

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Explicit initialization for clarity")]
        private FileCopy _fileCopy;

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Explicit initialization for clarity")]
        private int _currentProgess = -1;

        /// <summary>
        /// Filled on Load in parallel with _destinationFiles: entry i of one list is copied to
        /// entry i of the other.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Explicit initialization for clarity")]
        private List<string> _sourceFiles = new List<string>();

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Explicit initialization for clarity")]
        private List<string> _destinationFiles = new List<string>();
        private IMediaChannel _mediaChannel;
        private Label label1;
        private ProgressBar _videoImportProgressBar;
        private Button _cancelButton;
        private Label _importVideoProgressLabel;
        private BackgroundWorker _backgroundWorker;

        public ImportVideoProgressDialog(VideoImportBridge bridge)
        {
            InitializeComponent();

            _bridge = bridge;
            _fileCopy = new FileCopy();
        }

        /// <summary>
        /// Closing while the copy runs requests cancellation and keeps the form open; the copy
        /// stops at its next progress callback and the completion handler closes the form.
        /// </summary>
        private void ImportVideoProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_backgroundWorker.IsBusy)
            {
                _backgroundWorker.CancelAsync();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns the recording's existing channel when the index is in range; otherwise it
        /// returns a new, unattached video channel. For example, with 2 channels, number 2 yields a
        /// new one.
        /// </summary>
        private IMediaChannel GetOrCreateMediaChannel(int channelNumber)
        {
            if (_bridge.Workspace.Recording.MediaChannels.Count > channelNumber)
            {
                return _bridge.Workspace.Recording.MediaChannels[channelNumber];
            }
            return new MediaChannel(MediaType.Video, channelNumber);
        }

        private void ImportVideoProgressDialog_Load(object sender, EventArgs e)
        {
            // Every file goes into the channel of the first entry, so an empty FileEntries list
            // throws here.
            _mediaChannel = GetOrCreateMediaChannel(_bridge.FileEntries[0].ChannelNumber);

            foreach (var file in _bridge.FileEntries)
            {
                var source = file.FileInfo.FullName;
                var destination = VideoUtilities.GetVideoFileName(_bridge.Workspace.Recording.Storage.Directory, _mediaChannel);
                _sourceFiles.Add(source);
                _destinationFiles.Add(destination);

                // Parts are added before any copying, so a failed or cancelled copy leaves parts
                // without files; completion prunes them.
                _mediaChannel.Parts.Add(new MediaPart(destination, file.StartTime, file.VideoInfo.Duration, null));
            }

            _backgroundWorker.RunWorkerAsync();
        }

        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A cancel requested before the copy starts skips copying entirely.
            if (_backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Runs on the worker thread. ReportProgress hands the value to ProgressChanged on the
            // UI thread. Setting e2.Cancel stops the copy at its next callback, and the int cast
            // truncates, so 42.9 reports 42.
            _fileCopy.Progress += (sender2, e2) =>
            {
                e2.Cancel = _backgroundWorker.CancellationPending;
                _backgroundWorker.ReportProgress((int)e2.Progress);
            };

            _fileCopy.Copy(_sourceFiles.ToArray(), _destinationFiles.ToArray());
            // Marks the result as cancelled whenever cancellation was requested, even if the copy
            // had already finished.
            e.Cancel = _backgroundWorker.CancellationPending;
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _videoImportProgressBar.Style = ProgressBarStyle.Continuous;
            var success = true;
            if (e.Cancelled)
            {
                // Yes discards the whole import; No keeps whatever was copied.
                if (MessageBoxEx.Show(this, Strings.VideoImportWarning, Strings.VideoImportWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    success = false;
                    DeleteDestinationFiles();
                }

                // Runs on both answers. After a deletion no part file exists, so the channel
                // empties and is removed from the recording.
                RemoveUnusedMediaParts();
            }

            if (success)
            {
                if (_mediaChannel.Parts.Count > 0)
                    _bridge.Workspace.Recording.MediaChannels.Add(_mediaChannel);
                VideoUtilities.UpdateVideoIndexFile(_bridge.Workspace.Recording);
            }
            // The worker is no longer busy here, so FormClosing lets this close go through.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void RemoveUnusedMediaParts()
        {
            // ToList takes a snapshot so that parts can be removed while iterating.
            foreach (var mediaPart in _mediaChannel.Parts.Where(mediaPart => !File.Exists(mediaPart.Path)).ToList())
            {
                _mediaChannel.Parts.Remove(mediaPart);
            }

            if (_mediaChannel.Parts.Count == 0)
            {
                _bridge.Workspace.Recording.MediaChannels.Remove(_mediaChannel);
            }
        }

        private void DeleteDestinationFiles()
        {
            foreach (var file in _destinationFiles)
            {
                try
                {
                    // Failures such as a destination that was never created are skipped so the
                    // remaining files are still deleted.
                    File.Delete(file);
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {
                    // Ignore errors here
                }
            }
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult also starts a close, which FormClosing holds open until
            // the worker completes.
            if (_backgroundWorker.IsBusy)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        private void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var newProgressValue = e.ProgressPercentage;
            // Repeated percentages are skipped to avoid redundant UI updates.
            if (newProgressValue == _currentProgess)
            {
                return;
            }
            _videoImportProgressBar.Value = newProgressValue;
            _importVideoProgressLabel.Text = string.Format(Strings.IMportVideoFilesPercentage, newProgressValue);
            _currentProgess = newProgressValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enables progress reporting and cancellation on the worker and wires its events. It also
        /// makes the Cancel button the form's CancelButton, so Escape cancels too.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportVideoProgressDialog));
            _videoGrabber = new VideoGrabber();
            label1 = new Label();
            _videoImportProgressBar = new ProgressBar();
            _cancelButton = new Button();
            _importVideoProgressLabel = new Label();
            _backgroundWorker = new BackgroundWorker();
            SuspendLayout();
            // 
            // _videoGrabber
            // 
            _videoGrabber.AdjustOverlayAspectRatio = true;
            _videoGrabber.AdjustPixelAspectRatio = true;
            _videoGrabber.Aero = TAero.ae_Default;
            _videoGrabber.AnalogVideoStandard = -1;
            _videoGrabber.ApplicationPriority = TApplicationPriority.ap_default;
            _videoGrabber.ASFAudioBitRate = -1;
            _videoGrabber.ASFAudioChannels = -1;
            _videoGrabber.ASFBufferWindow = -1;
            _videoGrabber.ASFDeinterlaceMode = TASFDeinterlaceMode.adm_NotInterlaced;
            _videoGrabber.ASFFixedFrameRate = true;
            _videoGrabber.ASFMediaServerPublishingPoint = "";
            _videoGrabber.ASFMediaServerRemovePublishingPointAfterDisconnect = false;
            _videoGrabber.ASFMediaServerTemplatePublishingPoint = "";
            _videoGrabber.ASFNetworkMaxUsers = 5;
            _videoGrabber.ASFNetworkPort = 0;
            _videoGrabber.ASFProfile = -1;
            _videoGrabber.ASFProfileFromCustomFile = "";
            _videoGrabber.ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_8;
            _videoGrabber.ASFVideoBitRate = -1;
            _videoGrabber.ASFVideoFrameRate = 0D;
            _videoGrabber.ASFVideoHeight = -1;
            _videoGrabber.ASFVideoMaxKeyFrameSpacing = -1;
            _videoGrabber.ASFVideoQuality = 80;
            _videoGrabber.ASFVideoWidth = -1;
            _videoGrabber.AspectRatioToUse = -1D;
            _videoGrabber.AssociateAudioAndVideoDevices = false;
            _videoGrabber.AudioBalance = 0;
            _videoGrabber.AudioChannelRenderMode = TAudioChannelRenderMode.acrm_Normal;
            _videoGrabber.AudioCompressor = 0;
            _videoGrabber.AudioDevice = -1;
            _videoGrabber.AudioDeviceRendering = false;
            _videoGrabber.AudioFormat = TAudioFormat.af_default;
            _videoGrabber.AudioInput = -1;
            _videoGrabber.AudioInputBalance = 0;
            _videoGrabber.AudioInputLevel = 65535;
            _videoGrabber.AudioInputMono = false;
            _videoGrabber.AudioPeakEvent = false;
            _videoGrabber.AudioRecording = false;
            _videoGrabber.AudioRenderer = -1;
            _videoGrabber.AudioSource = TAudioSource.as_Default;
            _videoGrabber.AudioStreamNumber = -1;
            _videoGrabber.AudioSyncAdjustment = 0;
            _videoGrabber.AudioSyncAdjustmentEnabled = false;
            _videoGrabber.AudioVolume = 32767;
            _videoGrabber.AutoConnectRelatedPins = true;
            _videoGrabber.AutoFileName = TAutoFileName.fn_Sequential;
            _videoGrabber.AutoFileNameDateTimeFormat = "yymmdd_hhmmss_zzz";
            _videoGrabber.AutoFileNameMinDigits = 6;
            _videoGrabber.AutoFilePrefix = "vg";
            _videoGrabber.AutoRefreshPreview = false;
            _videoGrabber.AutoStartPlayer = true;
            _videoGrabber.AVIDurationUpdated = true;
            _videoGrabber.AVIFormatOpenDML = true;
            _videoGrabber.AVIFormatOpenDMLCompatibilityIndex = true;
            _videoGrabber.BackColor = Color.DarkGray;
            _videoGrabber.BackgroundColor = 0;
            _videoGrabber.BufferCount = -1;
            _videoGrabber.BurstCount = 3;
            _videoGrabber.BurstInterval = 0;
            _videoGrabber.BurstMode = false;
            _videoGrabber.BurstType = TFrameCaptureDest.fc_TBitmap;
            _videoGrabber.BusyCursor = TCursors.crHourGlass;
            _videoGrabber.CameraControlSettings = true;
            _videoGrabber.CaptureFileExt = "";
            _videoGrabber.ColorKey = 1048592;
            _videoGrabber.ColorKeyEnabled = false;
            _videoGrabber.CompressionMode = TCompressionMode.cm_NoCompression;
            _videoGrabber.CompressionType = TCompressionType.ct_Video;
            _videoGrabber.Cropping_Enabled = false;
            _videoGrabber.Cropping_Height = 120;
            _videoGrabber.Cropping_Outbounds = true;
            _videoGrabber.Cropping_Width = 160;
            _videoGrabber.Cropping_X = 0;
            _videoGrabber.Cropping_Y = 0;
            _videoGrabber.Cropping_Zoom = 1D;
            _videoGrabber.Display_Active = true;
            _videoGrabber.Display_AlphaBlendEnabled = false;
            _videoGrabber.Display_AlphaBlendValue = 180;
            _videoGrabber.Display_AspectRatio = TAspectRatio.ar_Stretch;
            _videoGrabber.Display_AutoSize = false;
            _videoGrabber.Display_Embedded = true;
            _videoGrabber.Display_FullScreen = false;
            _videoGrabber.Display_Height = 240;
            _videoGrabber.Display_Left = 10;
            _videoGrabber.Display_Monitor = 0;
            _videoGrabber.Display_MouseMovesWindow = true;
            _videoGrabber.Display_PanScanRatio = 50;
            _videoGrabber.Display_StayOnTop = false;
            _videoGrabber.Display_Top = 10;
            _videoGrabber.Display_TransparentColorEnabled = false;
            _videoGrabber.Display_TransparentColorValue = 255;
            _videoGrabber.Display_VideoPortEnabled = true;
            _videoGrabber.Display_Visible = true;
            _videoGrabber.Display_Width = 320;
            _videoGrabber.DoubleBuffered = false;
            _videoGrabber.DroppedFramesPollingInterval = -1;
            _videoGrabber.DualDisplay_Active = false;
            _videoGrabber.DualDisplay_AlphaBlendEnabled = false;
            _videoGrabber.DualDisplay_AlphaBlendValue = 180;
            _videoGrabber.DualDisplay_AspectRatio = TAspectRatio.ar_Stretch;
            _videoGrabber.DualDisplay_AutoSize = false;
            _videoGrabber.DualDisplay_Embedded = false;
            _videoGrabber.DualDisplay_FullScreen = false;
            _videoGrabber.DualDisplay_Height = 240;
            _videoGrabber.DualDisplay_Left = 20;
            _videoGrabber.DualDisplay_Monitor = 0;
            _videoGrabber.DualDisplay_MouseMovesWindow = true;
            _videoGrabber.DualDisplay_PanScanRatio = 50;
            _videoGrabber.DualDisplay_StayOnTop = false;
            _videoGrabber.DualDisplay_Top = 400;
            _videoGrabber.DualDisplay_TransparentColorEnabled = false;
            _videoGrabber.DualDisplay_TransparentColorValue = 255;
            _videoGrabber.DualDisplay_VideoPortEnabled = false;
            _videoGrabber.DualDisplay_Visible = true;
            _videoGrabber.DualDisplay_Width = 320;
            _videoGrabber.DVDateTimeEnabled = true;
            _videoGrabber.DVDiscontinuityMinimumInterval = 3;
            _videoGrabber.DVDTitle = 0;
            _videoGrabber.DVEncoder_VideoFormat = TDVVideoFormat.dvf_DVSD;
            _videoGrabber.DVEncoder_VideoResolution = TDVSize.dv_Full;
            _videoGrabber.DVEncoder_VideoStandard = TDVVideoStandard.dvs_Default;
            _videoGrabber.DVRecordingInNativeFormatSeparatesStreams = false;
            _videoGrabber.DVReduceFrameRate = false;
            _videoGrabber.DVRgb219 = false;
            _videoGrabber.DVTimeCodeEnabled = true;
            _videoGrabber.EventNotificationSynchrone = true;
            _videoGrabber.FixFlickerOrBlackCapture = false;
            _videoGrabber.FrameCaptureHeight = -1;
            _videoGrabber.FrameCaptureWidth = -1;
            _videoGrabber.FrameCaptureWithoutOverlay = false;
            _videoGrabber.FrameCaptureZoomSize = 100;
            _videoGrabber.FrameGrabber = TFrameGrabber.fg_BothStreams;
            _videoGrabber.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_Default;
            _videoGrabber.FrameNumberStartsFromZero = false;
            _videoGrabber.FrameRate = 0D;
            _videoGrabber.HoldRecording = false;
            _videoGrabber.ImageOverlay_AlphaBlend = false;
            _videoGrabber.ImageOverlay_AlphaBlendValue = 180;
            _videoGrabber.ImageOverlay_ChromaKey = false;
            _videoGrabber.ImageOverlay_ChromaKeyLeewayPercent = 25;
            _videoGrabber.ImageOverlay_ChromaKeyRGBColor = 0;
            _videoGrabber.ImageOverlay_Height = -1;
            _videoGrabber.ImageOverlay_LeftLocation = 10;
            _videoGrabber.ImageOverlay_RotationAngle = 0D;
            _videoGrabber.ImageOverlay_StretchToVideoSize = false;
            _videoGrabber.ImageOverlay_TopLocation = 10;
            _videoGrabber.ImageOverlay_Transparent = false;
            _videoGrabber.ImageOverlay_TransparentColorValue = 0;
            _videoGrabber.ImageOverlay_UseTransparentColor = false;
            _videoGrabber.ImageOverlay_Width = -1;
            _videoGrabber.ImageOverlayEnabled = false;
            _videoGrabber.ImageOverlaySelector = 0;
            _videoGrabber.IPCameraURL = "";
            _videoGrabber.JPEGPerformance = TJPEGPerformance.jpBestQuality;
            _videoGrabber.JPEGProgressiveDisplay = false;
            _videoGrabber.JPEGQuality = 100;
            _videoGrabber.LicenseString = "N/A";
            resources.ApplyResources(_videoGrabber, "_videoGrabber");
            _videoGrabber.LogoDisplayed = false;
            _videoGrabber.LogoLayout = TLogoLayout.lgl_Stretched;
            _videoGrabber.MixAudioSamples_CurrentSourceLevel = 100;
            _videoGrabber.MixAudioSamples_ExternalSourceLevel = 100;
            _videoGrabber.Mixer_MosaicColumns = 1;
            _videoGrabber.Mixer_MosaicLines = 1;
            _videoGrabber.MotionDetector_CompareBlue = true;
            _videoGrabber.MotionDetector_CompareGreen = true;
            _videoGrabber.MotionDetector_CompareRed = true;
            _videoGrabber.MotionDetector_Enabled = false;
            _videoGrabber.MotionDetector_GreyScale = false;
            _videoGrabber.MotionDetector_Grid = "5555555555 5555555555 5555555555 5555555555 5555555555 5555555555 5555555555 5555555555 5555555555 5555555555";
            _videoGrabber.MotionDetector_MaxDetectionsPerSecond = 0D;
            _videoGrabber.MotionDetector_ReduceCPULoad = 1;
            _videoGrabber.MotionDetector_ReduceVideoNoise = false;
            _videoGrabber.MotionDetector_Triggered = false;
            _videoGrabber.MouseWheelEventEnabled = true;
            _videoGrabber.MpegStreamType = TMpegStreamType.mpst_Default;
            _videoGrabber.MultiplexedInputEmulation = true;
            _videoGrabber.MultiplexedRole = TMultiplexedRole.mr_NotMultiplexed;
            _videoGrabber.MultiplexedStabilizationDelay = 100;
            _videoGrabber.MultiplexedSwitchDelay = 0;
            _videoGrabber.Multiplexer = -1;
            _videoGrabber.MuteAudioRendering = false;
            _videoGrabber.Name = "_videoGrabber";
            _videoGrabber.NetworkStreaming = TNetworkStreaming.ns_Disabled;
            _videoGrabber.NetworkStreamingType = TNetworkStreamingType.nst_AudioVideoStreaming;
            _videoGrabber.NormalCursor = TCursors.crDefault;
            _videoGrabber.NotificationMethod = TNotificationMethod.nm_Thread;
            _videoGrabber.NotificationPriority = TThreadPriority.tpNormal;
            _videoGrabber.NotificationSleepTime = -1;
            _videoGrabber.OnFrameBitmapEventSynchrone = false;
            _videoGrabber.OverlayAfterTransform = false;
            _videoGrabber.OwnerObject = null;
            _videoGrabber.PlayerAudioRendering = true;
            _videoGrabber.PlayerDuration = 1L;
            _videoGrabber.PlayerDVSize = TDVSize.dv_Full;
            _videoGrabber.PlayerFastSeekSpeedRatio = 4;
            _videoGrabber.PlayerFileName = "";
            _videoGrabber.PlayerForcedCodec = "";
            _videoGrabber.PlayerFramePosition = 1L;
            _videoGrabber.PlayerRefreshPausedDisplay = false;
            _videoGrabber.PlayerRefreshPausedDisplayFrameRate = 0D;
            _videoGrabber.PlayerSpeedRatio = 1D;
            _videoGrabber.PlayerTimePosition = 0L;
            _videoGrabber.PlayerTrackBarSynchrone = false;
            _videoGrabber.PlaylistIndex = 0;
            _videoGrabber.PreallocCapFileCopiedAfterRecording = true;
            _videoGrabber.PreallocCapFileEnabled = false;
            _videoGrabber.PreallocCapFileName = "";
            _videoGrabber.PreallocCapFileSizeInMB = 100;
            _videoGrabber.PreviewZoomSize = 100;
            _videoGrabber.QuickDeviceInitialization = false;
            _videoGrabber.RawAudioSampleCapture = false;
            _videoGrabber.RawCaptureAsyncEvent = true;
            _videoGrabber.RawSampleCaptureLocation = TRawSampleCaptureLocation.rl_SourceFormat;
            _videoGrabber.RawVideoSampleCapture = false;
            _videoGrabber.RecordingAudioBitRate = -1;
            _videoGrabber.RecordingBacktimedFramesCount = 0;
            _videoGrabber.RecordingCanPause = false;
            _videoGrabber.RecordingFileName = "";
            _videoGrabber.RecordingInNativeFormat = true;
            _videoGrabber.RecordingMethod = TRecordingMethod.rm_AVI;
            _videoGrabber.RecordingOnMotion_Enabled = false;
            _videoGrabber.RecordingOnMotion_MotionThreshold = 0D;
            _videoGrabber.RecordingOnMotion_NoMotionPauseDelayMs = 5000;
            _videoGrabber.RecordingPauseCreatesNewFile = false;
            _videoGrabber.RecordingSize = TRecordingSize.rs_Default;
            _videoGrabber.RecordingTimer = TRecordingTimer.rt_Disabled;
            _videoGrabber.RecordingTimerInterval = 0;
            _videoGrabber.RecordingVideoBitRate = -1;
            _videoGrabber.Reencoding_IncludeAudioStream = true;
            _videoGrabber.Reencoding_IncludeVideoStream = true;
            _videoGrabber.Reencoding_Method = TRecordingMethod.rm_ASF;
            _videoGrabber.Reencoding_NewVideoClip = "";
            _videoGrabber.Reencoding_SourceVideoClip = "";
            _videoGrabber.Reencoding_StartFrame = -1L;
            _videoGrabber.Reencoding_StartTime = -1L;
            _videoGrabber.Reencoding_StopFrame = -1L;
            _videoGrabber.Reencoding_StopTime = -1L;
            _videoGrabber.Reencoding_UseAudioCompressor = false;
            _videoGrabber.Reencoding_UseFrameGrabber = true;
            _videoGrabber.Reencoding_UseVideoCompressor = false;
            _videoGrabber.Reencoding_WMVOutput = false;
            _videoGrabber.ScreenRecordingLayeredWindows = false;
            _videoGrabber.ScreenRecordingMonitor = 0;
            _videoGrabber.ScreenRecordingNonVisibleWindows = false;
            _videoGrabber.ScreenRecordingThroughClipboard = false;
            _videoGrabber.ScreenRecordingWithCursor = true;
            _videoGrabber.SendToDV_DeviceIndex = -1;
            _videoGrabber.SpeakerBalance = 0;
            _videoGrabber.SpeakerControl = false;
            _videoGrabber.SpeakerVolume = 65535;
            _videoGrabber.StoragePath = "C:\\Program Files (x86)\\Microsoft Visual Studio 10.0\\Common7\\IDE";
            _videoGrabber.StoreDeviceSettingsInRegistry = true;
            _videoGrabber.SyncCommands = true;
            _videoGrabber.SynchronizationRole = TSynchronizationRole.sr_Master;
            _videoGrabber.Synchronized = false;
            _videoGrabber.SyncPreview = TSyncPreview.sp_Auto;
            _videoGrabber.TextOverlay_Align = TTextOverlayAlign.tf_Left;
            _videoGrabber.TextOverlay_BkColor = 16777215;
            _videoGrabber.TextOverlay_Enabled = false;
            _videoGrabber.TextOverlay_FontColor = 16776960;
            _videoGrabber.TextOverlay_Left = 0;
            _videoGrabber.TextOverlay_Right = -1;
            _videoGrabber.TextOverlay_Scrolling = false;
            _videoGrabber.TextOverlay_ScrollingSpeed = 1;
            _videoGrabber.TextOverlay_Selector = 0;
            _videoGrabber.TextOverlay_Shadow = true;
            _videoGrabber.TextOverlay_ShadowColor = 0;
            _videoGrabber.TextOverlay_ShadowDirection = TCardinalDirection.cd_Center;
            _videoGrabber.TextOverlay_String = resources.GetString("_videoGrabber.TextOverlay_String");
            _videoGrabber.TextOverlay_Top = 0;
            _videoGrabber.TextOverlay_Transparent = true;
            _videoGrabber.ThirdPartyDeinterlacer = "";
            _videoGrabber.TranslateMouseCoordinates = true;
            _videoGrabber.TunerFrequency = -1;
            _videoGrabber.TunerMode = TTunerMode.tm_TVTuner;
            _videoGrabber.TVChannel = 0;
            _videoGrabber.TVCountryCode = 0;
            _videoGrabber.TVTunerInputType = TTunerInputType.TunerInputCable;
            _videoGrabber.TVUseFrequencyOverrides = false;
            _videoGrabber.UseClock = true;
            _videoGrabber.VCRHorizontalLocking = false;
            _videoGrabber.Version = "v8.8.4.1 (build 131004) - Copyright ©2013 Datastead";
            _videoGrabber.VideoCompression_DataRate = -1;
            _videoGrabber.VideoCompression_KeyFrameRate = 15;
            _videoGrabber.VideoCompression_PFramesPerKeyFrame = 0;
            _videoGrabber.VideoCompression_Quality = 1D;
            _videoGrabber.VideoCompression_WindowSize = -1;
            _videoGrabber.VideoCompressor = 0;
            _videoGrabber.VideoControlSettings = true;
            _videoGrabber.VideoCursor = TCursors.crDefault;
            _videoGrabber.VideoDevice = -1;
            _videoGrabber.VideoFormat = -1;
            _videoGrabber.VideoFromImages_BitmapsSortedBy = TFileSort.fs_TimeAsc;
            _videoGrabber.VideoFromImages_RepeatIndefinitely = false;
            _videoGrabber.VideoFromImages_SourceDirectory = "C:\\Program Files (x86)\\Microsoft Visual Studio 10.0\\Common7\\IDE";
            _videoGrabber.VideoFromImages_TemporaryFile = "SetOfBitmaps01.dat";
            _videoGrabber.VideoInput = -1;
            _videoGrabber.VideoProcessing_Brightness = 0;
            _videoGrabber.VideoProcessing_Contrast = 0;
            _videoGrabber.VideoProcessing_Deinterlacing = TVideoDeinterlacing.di_Disabled;
            _videoGrabber.VideoProcessing_FlipHorizontal = false;
            _videoGrabber.VideoProcessing_FlipVertical = false;
            _videoGrabber.VideoProcessing_GrayScale = false;
            _videoGrabber.VideoProcessing_Hue = 0;
            _videoGrabber.VideoProcessing_InvertColors = false;
            _videoGrabber.VideoProcessing_Pixellization = 1;
            _videoGrabber.VideoProcessing_Rotation = TVideoRotation.rt_0_deg;
            _videoGrabber.VideoProcessing_RotationCustomAngle = 45.5D;
            _videoGrabber.VideoProcessing_Saturation = 0;
            _videoGrabber.VideoQualitySettings = true;
            _videoGrabber.VideoRenderer = TVideoRenderer.vr_AutoSelect;
            _videoGrabber.VideoRendererExternal = TVideoRendererExternal.vre_None;
            _videoGrabber.VideoRendererExternalIndex = -1;
            _videoGrabber.VideoSize = -1;
            _videoGrabber.VideoSource = TVideoSource.vs_VideoCaptureDevice;
            _videoGrabber.VideoSource_FileOrURL = "";
            _videoGrabber.VideoSource_FileOrURL_StartTime = -1L;
            _videoGrabber.VideoSource_FileOrURL_StopTime = -1L;
            _videoGrabber.VideoSubtype = -1;
            _videoGrabber.VideoVisibleWhenStopped = false;
            _videoGrabber.VirtualAudioStreamControl = -1;
            _videoGrabber.VirtualVideoStreamControl = -1;
            _videoGrabber.VuMeter = TVuMeter.vu_Disabled;
            _videoGrabber.WebcamStillCaptureButton = TWebcamStillCaptureButton.wb_Disabled;
            _videoGrabber.ZoomCoeff = 1000;
            _videoGrabber.ZoomXCenter = 0;
            _videoGrabber.ZoomYCenter = 0;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _videoImportProgressBar
            // 
            resources.ApplyResources(_videoImportProgressBar, "_videoImportProgressBar");
            _videoImportProgressBar.Name = "_videoImportProgressBar";
            _videoImportProgressBar.Style = ProgressBarStyle.Continuous;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += _cancelButton_Click;
            // 
            // _importVideoProgressLabel
            // 
            resources.ApplyResources(_importVideoProgressLabel, "_importVideoProgressLabel");
            _importVideoProgressLabel.Name = "_importVideoProgressLabel";
            // 
            // _backgroundWorker
            // 
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.DoWork += _backgroundWorker_DoWork;
            _backgroundWorker.ProgressChanged += _backgroundWorker_ProgressChanged;
            _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;
            // 
            // ImportVideoProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            Controls.Add(_cancelButton);
            Controls.Add(_videoImportProgressBar);
            Controls.Add(_importVideoProgressLabel);
            Controls.Add(label1);
            Controls.Add(_videoGrabber);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ImportVideoProgressDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += ImportVideoProgressDialog_FormClosing;
            Load += ImportVideoProgressDialog_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
