// Stand-in for VidGrab's form control VideoGrabber (namespace VidGrab): no video device or codec here,
// so it is a plain control that shows and does nothing. Only the members the ImportVideoProgressDialog designers set
// (its properties keep the values set; nothing reads them here) and the enums they take.
using System;
using System.Windows.Forms;

namespace VidGrab
{
    /// <summary>
    /// Declares the enums and the VideoGrabber control that the dialogs' designers set, with only a
    /// few values in each enum. Every property is a plain auto-property that keeps what is set and
    /// does nothing else. VideoDevicesId, VideoDevices, VideoInputs, AnalogVideoStandards,
    /// VideoSizes and VideoSubtypes are all empty strings, and ShowDialog and
    /// SetWindowRecordingByName give false. FindIndexInListByName and GetItemNameFromList split a
    /// list on CRLF and drop empty entries. So on the empty lists given here they return -1 and ""
    /// for any name or index.
    /// </summary>
    public enum TAero { ae_Default }
    public enum TApplicationPriority { ap_default }
    public enum TASFDeinterlaceMode { adm_NotInterlaced }
    public enum TASFProfileVersion { apv_ProfileVersion_8, apv_ProfileVersion_9 }
    public enum TAudioChannelRenderMode { acrm_Normal }
    public enum TAudioFormat { af_default }
    public enum TAudioSource { as_Default }
    public enum TAutoFileName { fn_Sequential }
    public enum TFrameCaptureDest { fc_TBitmap }
    public enum TCursors { cr_HourGlass, cr_Default, crHourGlass, crDefault }
    public enum TCompressionMode { cm_NoCompression }
    public enum TCompressionType { ct_Video }
    public enum TAspectRatio { ar_Stretch, arBox, ar_Box, arFitIn }
    public enum TDialog { dlgVideoSource }
    public enum TDVVideoFormat { dvf_DVSD }
    public enum TDVSize { dv_Full }
    public enum TDVVideoStandard { dvs_Default }
    public enum TFrameGrabber { fg_BothStreams }
    public enum TFrameGrabberRGBFormat { fgf_Default }
    public enum TJPEGPerformance { jpBestQuality }
    public enum TLogoLayout { lg_Stretched, lgl_Stretched }
    public enum TMpegStreamType { mpst_Default }
    public enum TMultiplexedRole { mr_NotMultiplexed }
    public enum TNetworkStreaming { ns_Disabled }
    public enum TNetworkStreamingType { nst_AudioVideoStreaming }
    public enum TNotificationMethod { nm_Timer, nm_Thread }
    public enum TThreadPriority { tpNormal }
    public enum TRawSampleCaptureLocation { rl_SourceFormat }
    public enum TRecordingMethod { rm_AVI, rm_ASF }
    public enum TRecordingSize { rs_Default }
    public enum TRecordingTimer { rt_Disabled }
    public enum TSynchronizationRole { sr_Master }
    public enum TSyncPreview { sp_Auto }
    public enum TTextOverlayAlign { tf_Left }
    public enum TCardinalDirection { cd_SouthEast, cd_Center }
    public enum TTunerMode { tm_TVTuner }
    public enum TTunerInputType { TunerInputCable }
    public enum TFileSort { fs_TimeAsc }
    public enum TVideoDeinterlacing { di_Disabled }
    public enum TVideoRotation { rt_0_deg }
    public enum TVideoRenderer { vr_AutoSelect }
    public enum TVideoRendererExternal { vre_None }
    public enum TVideoSource { vs_VideoCaptureDevice, vs_IPCamera, vsWebCam, vsScreenRecording, vsVideoFile, vsIPCamera, vsvfw, vsFile }
    public enum TAuthenticationType { at_StreamingUrl, atUserPassword_URLFile, atUserPassword_IPCamera, atFileAccess, atHTTP }
    public enum TIPCameraSetting { ipcs_ReconnectOnFailure }
    public enum TVuMeter { vu_Disabled }
    public enum TWebcamStillCaptureButton { wb_Disabled }

    public partial class VideoGrabber : Control
    {
        public object OwnerObject { get; set; }
        public bool AdjustOverlayAspectRatio { get; set; }
        public bool AdjustPixelAspectRatio { get; set; }
        public TAero Aero { get; set; }
        public int AnalogVideoStandard { get; set; }
        public TApplicationPriority ApplicationPriority { get; set; }
        public int ASFAudioBitRate { get; set; }
        public int ASFAudioChannels { get; set; }
        public int ASFBufferWindow { get; set; }
        public TASFDeinterlaceMode ASFDeinterlaceMode { get; set; }
        public bool ASFFixedFrameRate { get; set; }
        public string ASFMediaServerPublishingPoint { get; set; }
        public bool ASFMediaServerRemovePublishingPointAfterDisconnect { get; set; }
        public string ASFMediaServerTemplatePublishingPoint { get; set; }
        public int ASFNetworkMaxUsers { get; set; }
        public int ASFNetworkPort { get; set; }
        public int ASFProfile { get; set; }
        public string ASFProfileFromCustomFile { get; set; }
        public TASFProfileVersion ASFProfileVersion { get; set; }
        public int ASFVideoBitRate { get; set; }
        public double ASFVideoFrameRate { get; set; }
        public int ASFVideoHeight { get; set; }
        public int ASFVideoMaxKeyFrameSpacing { get; set; }
        public int ASFVideoQuality { get; set; }
        public int ASFVideoWidth { get; set; }
        public double AspectRatioToUse { get; set; }
        public bool AssociateAudioAndVideoDevices { get; set; }
        public int AudioBalance { get; set; }
        public TAudioChannelRenderMode AudioChannelRenderMode { get; set; }
        public int AudioCompressor { get; set; }
        public int AudioDevice { get; set; }
        public bool AudioDeviceRendering { get; set; }
        public TAudioFormat AudioFormat { get; set; }
        public int AudioInput { get; set; }
        public int AudioInputBalance { get; set; }
        public int AudioInputLevel { get; set; }
        public bool AudioInputMono { get; set; }
        public bool AudioPeakEvent { get; set; }
        public bool AudioRecording { get; set; }
        public int AudioRenderer { get; set; }
        public TAudioSource AudioSource { get; set; }
        public int AudioStreamNumber { get; set; }
        public int AudioSyncAdjustment { get; set; }
        public bool AudioSyncAdjustmentEnabled { get; set; }
        public int AudioVolume { get; set; }
        public bool AutoConnectRelatedPins { get; set; }
        public TAutoFileName AutoFileName { get; set; }
        public string AutoFileNameDateTimeFormat { get; set; }
        public int AutoFileNameMinDigits { get; set; }
        public string AutoFilePrefix { get; set; }
        public bool AutoRefreshPreview { get; set; }
        public bool AutoStartPlayer { get; set; }
        public bool AVIDurationUpdated { get; set; }
        public bool AVIFormatOpenDML { get; set; }
        public bool AVIFormatOpenDMLCompatibilityIndex { get; set; }
        public int BackgroundColor { get; set; }
        public int BufferCount { get; set; }
        public int BurstCount { get; set; }
        public int BurstInterval { get; set; }
        public bool BurstMode { get; set; }
        public TFrameCaptureDest BurstType { get; set; }
        public TCursors BusyCursor { get; set; }
        public bool CameraControlSettings { get; set; }
        public string CaptureFileExt { get; set; }
        public int ColorKey { get; set; }
        public bool ColorKeyEnabled { get; set; }
        public TCompressionMode CompressionMode { get; set; }
        public TCompressionType CompressionType { get; set; }
        public bool Cropping_Enabled { get; set; }
        public int Cropping_Height { get; set; }
        public bool Cropping_Outbounds { get; set; }
        public int Cropping_Width { get; set; }
        public int Cropping_X { get; set; }
        public int Cropping_Y { get; set; }
        public double Cropping_Zoom { get; set; }
        public bool Display_Active { get; set; }
        public bool Display_AlphaBlendEnabled { get; set; }
        public int Display_AlphaBlendValue { get; set; }
        public TAspectRatio Display_AspectRatio { get; set; }
        public bool Display_AutoSize { get; set; }
        public bool Display_Embedded { get; set; }
        public bool Display_FullScreen { get; set; }
        public int Display_Height { get; set; }
        public int Display_Left { get; set; }
        public int Display_Monitor { get; set; }
        public bool Display_MouseMovesWindow { get; set; }
        public int Display_PanScanRatio { get; set; }
        public bool Display_StayOnTop { get; set; }
        public int Display_Top { get; set; }
        public bool Display_TransparentColorEnabled { get; set; }
        public int Display_TransparentColorValue { get; set; }
        public bool Display_VideoPortEnabled { get; set; }
        public bool Display_Visible { get; set; }
        public int Display_Width { get; set; }
        public new bool DoubleBuffered { get; set; }
        public int DroppedFramesPollingInterval { get; set; }
        public bool DualDisplay_Active { get; set; }
        public bool DualDisplay_AlphaBlendEnabled { get; set; }
        public int DualDisplay_AlphaBlendValue { get; set; }
        public TAspectRatio DualDisplay_AspectRatio { get; set; }
        public bool DualDisplay_AutoSize { get; set; }
        public bool DualDisplay_Embedded { get; set; }
        public bool DualDisplay_FullScreen { get; set; }
        public int DualDisplay_Height { get; set; }
        public int DualDisplay_Left { get; set; }
        public int DualDisplay_Monitor { get; set; }
        public bool DualDisplay_MouseMovesWindow { get; set; }
        public int DualDisplay_PanScanRatio { get; set; }
        public bool DualDisplay_StayOnTop { get; set; }
        public int DualDisplay_Top { get; set; }
        public bool DualDisplay_TransparentColorEnabled { get; set; }
        public int DualDisplay_TransparentColorValue { get; set; }
        public bool DualDisplay_VideoPortEnabled { get; set; }
        public bool DualDisplay_Visible { get; set; }
        public int DualDisplay_Width { get; set; }
        public bool DVDateTimeEnabled { get; set; }
        public int DVDiscontinuityMinimumInterval { get; set; }
        public int DVDTitle { get; set; }
        public TDVVideoFormat DVEncoder_VideoFormat { get; set; }
        public TDVSize DVEncoder_VideoResolution { get; set; }
        public TDVVideoStandard DVEncoder_VideoStandard { get; set; }
        public bool DVRecordingInNativeFormatSeparatesStreams { get; set; }
        public bool DVReduceFrameRate { get; set; }
        public bool DVRgb219 { get; set; }
        public bool DVTimeCodeEnabled { get; set; }
        public bool EventNotificationSynchrone { get; set; }
        public bool FixFlickerOrBlackCapture { get; set; }
        public int FrameCaptureHeight { get; set; }
        public int FrameCaptureWidth { get; set; }
        public bool FrameCaptureWithoutOverlay { get; set; }
        public int FrameCaptureZoomSize { get; set; }
        public TFrameGrabber FrameGrabber { get; set; }
        public TFrameGrabberRGBFormat FrameGrabberRGBFormat { get; set; }
        public bool FrameNumberStartsFromZero { get; set; }
        public double FrameRate { get; set; }
        public bool HoldRecording { get; set; }
        public bool ImageOverlay_AlphaBlend { get; set; }
        public int ImageOverlay_AlphaBlendValue { get; set; }
        public bool ImageOverlay_ChromaKey { get; set; }
        public int ImageOverlay_ChromaKeyLeewayPercent { get; set; }
        public int ImageOverlay_ChromaKeyRGBColor { get; set; }
        public int ImageOverlay_Height { get; set; }
        public int ImageOverlay_LeftLocation { get; set; }
        public double ImageOverlay_RotationAngle { get; set; }
        public bool ImageOverlay_StretchToVideoSize { get; set; }
        public int ImageOverlay_TopLocation { get; set; }
        public bool ImageOverlay_Transparent { get; set; }
        public int ImageOverlay_TransparentColorValue { get; set; }
        public bool ImageOverlay_UseTransparentColor { get; set; }
        public int ImageOverlay_Width { get; set; }
        public bool ImageOverlayEnabled { get; set; }
        public int ImageOverlaySelector { get; set; }
        public string IPCameraURL { get; set; }
        public TJPEGPerformance JPEGPerformance { get; set; }
        public bool JPEGProgressiveDisplay { get; set; }
        public int JPEGQuality { get; set; }
        public string LicenseString { get; set; }
        public bool LogoDisplayed { get; set; }
        public TLogoLayout LogoLayout { get; set; }
        public int MixAudioSamples_CurrentSourceLevel { get; set; }
        public int MixAudioSamples_ExternalSourceLevel { get; set; }
        public int Mixer_MosaicColumns { get; set; }
        public int Mixer_MosaicLines { get; set; }
        public bool MotionDetector_CompareBlue { get; set; }
        public bool MotionDetector_CompareGreen { get; set; }
        public bool MotionDetector_CompareRed { get; set; }
        public bool MotionDetector_Enabled { get; set; }
        public bool MotionDetector_GreyScale { get; set; }
        public string MotionDetector_Grid { get; set; }
        public double MotionDetector_MaxDetectionsPerSecond { get; set; }
        public int MotionDetector_ReduceCPULoad { get; set; }
        public bool MotionDetector_ReduceVideoNoise { get; set; }
        public bool MotionDetector_Triggered { get; set; }
        public bool MouseWheelEventEnabled { get; set; }
        public TMpegStreamType MpegStreamType { get; set; }
        public bool MultiplexedInputEmulation { get; set; }
        public TMultiplexedRole MultiplexedRole { get; set; }
        public int MultiplexedStabilizationDelay { get; set; }
        public int MultiplexedSwitchDelay { get; set; }
        public int Multiplexer { get; set; }
        public bool MuteAudioRendering { get; set; }
        public TNetworkStreaming NetworkStreaming { get; set; }
        public TNetworkStreamingType NetworkStreamingType { get; set; }
        public TCursors NormalCursor { get; set; }
        public TNotificationMethod NotificationMethod { get; set; }
        public TThreadPriority NotificationPriority { get; set; }
        public int NotificationSleepTime { get; set; }
        public bool OnFrameBitmapEventSynchrone { get; set; }
        public bool OverlayAfterTransform { get; set; }
        public bool PlayerAudioRendering { get; set; }
        public long PlayerDuration { get; set; }
        public TDVSize PlayerDVSize { get; set; }
        public int PlayerFastSeekSpeedRatio { get; set; }
        public string PlayerFileName { get; set; }
        public string PlayerForcedCodec { get; set; }
        public long PlayerFramePosition { get; set; }
        public bool PlayerRefreshPausedDisplay { get; set; }
        public double PlayerRefreshPausedDisplayFrameRate { get; set; }
        public double PlayerSpeedRatio { get; set; }
        public long PlayerTimePosition { get; set; }
        public bool PlayerTrackBarSynchrone { get; set; }
        public int PlaylistIndex { get; set; }
        public bool PreallocCapFileCopiedAfterRecording { get; set; }
        public bool PreallocCapFileEnabled { get; set; }
        public string PreallocCapFileName { get; set; }
        public int PreallocCapFileSizeInMB { get; set; }
        public int PreviewZoomSize { get; set; }
        public bool QuickDeviceInitialization { get; set; }
        public bool RawAudioSampleCapture { get; set; }
        public bool RawCaptureAsyncEvent { get; set; }
        public TRawSampleCaptureLocation RawSampleCaptureLocation { get; set; }
        public bool RawVideoSampleCapture { get; set; }
        public int RecordingAudioBitRate { get; set; }
        public int RecordingBacktimedFramesCount { get; set; }
        public bool RecordingCanPause { get; set; }
        public string RecordingFileName { get; set; }
        public bool RecordingInNativeFormat { get; set; }
        public TRecordingMethod RecordingMethod { get; set; }
        public bool RecordingOnMotion_Enabled { get; set; }
        public double RecordingOnMotion_MotionThreshold { get; set; }
        public int RecordingOnMotion_NoMotionPauseDelayMs { get; set; }
        public bool RecordingPauseCreatesNewFile { get; set; }
        public TRecordingSize RecordingSize { get; set; }
        public TRecordingTimer RecordingTimer { get; set; }
        public int RecordingTimerInterval { get; set; }
        public int RecordingVideoBitRate { get; set; }
        public bool Reencoding_IncludeAudioStream { get; set; }
        public bool Reencoding_IncludeVideoStream { get; set; }
        public TRecordingMethod Reencoding_Method { get; set; }
        public string Reencoding_NewVideoClip { get; set; }
        public string Reencoding_SourceVideoClip { get; set; }
        public long Reencoding_StartFrame { get; set; }
        public long Reencoding_StartTime { get; set; }
        public long Reencoding_StopFrame { get; set; }
        public long Reencoding_StopTime { get; set; }
        public bool Reencoding_UseAudioCompressor { get; set; }
        public bool Reencoding_UseFrameGrabber { get; set; }
        public bool Reencoding_UseVideoCompressor { get; set; }
        public bool Reencoding_WMVOutput { get; set; }
        public bool ScreenRecordingLayeredWindows { get; set; }
        public int ScreenRecordingMonitor { get; set; }
        public bool ScreenRecordingNonVisibleWindows { get; set; }
        public bool ScreenRecordingThroughClipboard { get; set; }
        public bool ScreenRecordingWithCursor { get; set; }
        public int SendToDV_DeviceIndex { get; set; }
        public int SpeakerBalance { get; set; }
        public bool SpeakerControl { get; set; }
        public int SpeakerVolume { get; set; }
        public string StoragePath { get; set; }
        public bool StoreDeviceSettingsInRegistry { get; set; }
        public bool SyncCommands { get; set; }
        public TSynchronizationRole SynchronizationRole { get; set; }
        public bool Synchronized { get; set; }
        public TSyncPreview SyncPreview { get; set; }
        public TTextOverlayAlign TextOverlay_Align { get; set; }
        public int TextOverlay_BkColor { get; set; }
        public bool TextOverlay_Enabled { get; set; }
        public int TextOverlay_FontColor { get; set; }
        public int TextOverlay_Left { get; set; }
        public int TextOverlay_Right { get; set; }
        public bool TextOverlay_Scrolling { get; set; }
        public int TextOverlay_ScrollingSpeed { get; set; }
        public int TextOverlay_Selector { get; set; }
        public bool TextOverlay_Shadow { get; set; }
        public int TextOverlay_ShadowColor { get; set; }
        public TCardinalDirection TextOverlay_ShadowDirection { get; set; }
        public string TextOverlay_String { get; set; }
        public int TextOverlay_Top { get; set; }
        public bool TextOverlay_Transparent { get; set; }
        public string ThirdPartyDeinterlacer { get; set; }
        public bool TranslateMouseCoordinates { get; set; }
        public int TunerFrequency { get; set; }
        public TTunerMode TunerMode { get; set; }
        public int TVChannel { get; set; }
        public int TVCountryCode { get; set; }
        public TTunerInputType TVTunerInputType { get; set; }
        public bool TVUseFrequencyOverrides { get; set; }
        public bool UseClock { get; set; }
        public bool VCRHorizontalLocking { get; set; }
        public string Version { get; set; }
        public int VideoCompression_DataRate { get; set; }
        public int VideoCompression_KeyFrameRate { get; set; }
        public int VideoCompression_PFramesPerKeyFrame { get; set; }
        public double VideoCompression_Quality { get; set; }
        public int VideoCompression_WindowSize { get; set; }
        public int VideoCompressor { get; set; }
        public bool VideoControlSettings { get; set; }
        public TCursors VideoCursor { get; set; }
        public int VideoDevice { get; set; }
        public int VideoFormat { get; set; }
        public TFileSort VideoFromImages_BitmapsSortedBy { get; set; }
        public bool VideoFromImages_RepeatIndefinitely { get; set; }
        public string VideoFromImages_SourceDirectory { get; set; }
        public string VideoFromImages_TemporaryFile { get; set; }
        public int VideoInput { get; set; }
        public int VideoProcessing_Brightness { get; set; }
        public int VideoProcessing_Contrast { get; set; }
        public TVideoDeinterlacing VideoProcessing_Deinterlacing { get; set; }
        public bool VideoProcessing_FlipHorizontal { get; set; }
        public bool VideoProcessing_FlipVertical { get; set; }
        public bool VideoProcessing_GrayScale { get; set; }
        public int VideoProcessing_Hue { get; set; }
        public bool VideoProcessing_InvertColors { get; set; }
        public int VideoProcessing_Pixellization { get; set; }
        public TVideoRotation VideoProcessing_Rotation { get; set; }
        public double VideoProcessing_RotationCustomAngle { get; set; }
        public int VideoProcessing_Saturation { get; set; }
        public bool VideoQualitySettings { get; set; }
        public TVideoRenderer VideoRenderer { get; set; }
        public TVideoRendererExternal VideoRendererExternal { get; set; }
        public int VideoRendererExternalIndex { get; set; }
        public int VideoSize { get; set; }
        public TVideoSource VideoSource { get; set; }
        public string VideoSource_FileOrURL { get; set; }
        public long VideoSource_FileOrURL_StartTime { get; set; }
        public long VideoSource_FileOrURL_StopTime { get; set; }
        public int VideoSubtype { get; set; }
        public bool VideoVisibleWhenStopped { get; set; }
        public int VirtualAudioStreamControl { get; set; }
        public int VirtualVideoStreamControl { get; set; }
        public TVuMeter VuMeter { get; set; }
        public TWebcamStillCaptureButton WebcamStillCaptureButton { get; set; }
        public int ZoomCoeff { get; set; }
        public int ZoomXCenter { get; set; }
        public int ZoomYCenter { get; set; }

        // the cameras: the login a stream would use (no camera is dialled here).
        public void SetAuthentication(TAuthenticationType type, string user, string password) { }
        public void SetIPCameraSetting(TIPCameraSetting setting, int value) { }

        // the generic device: the capture devices found (none here: an empty CRLF list) and a name's index in such a list (-1 when absent).
        public string VideoDevicesId => "";
        public int FindIndexInListByName(string list, string name, bool isSubString, bool ignoreCase)
        {
            var items = list.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
                if (isSubString ? items[i].IndexOf(name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) >= 0
                                : string.Equals(items[i], name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    return i;
            return -1;
        }
        public bool SetWindowRecordingByName(string name, bool exactMatch) => false;

        // the generic video page: the names of the devices found and the selected device's inputs, standards, sizes and
        // subtypes (none: empty CRLF lists), an item of such a list by index ("" when out of range); no device, so no dialog.
        public string VideoDevices => "";
        public string VideoInputs => "";
        public string AnalogVideoStandards => "";
        public string VideoSizes => "";
        public string VideoSubtypes => "";
        public string GetItemNameFromList(string list, int index)
        {
            var items = list.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            return index >= 0 && index < items.Length ? items[index] : "";
        }
        public bool ShowDialog(TDialog dialog) => false;
        public void SetParentWindow(IntPtr handle) { }
    }
}
