/*
 * Defines an abstract base for network video cameras whose online status is driven by events from
 * an attached video renderer. Assigning Renderer subscribes the device to that renderer's events:
 * initialization moves the status to Starting and calls the subclass hook, while start, preview
 * and error events move it to Started, Previewing or Error. Every status change goes through
 * SetStatus, which raises StatusChanged with both the old and the new status. Start and Stop hand
 * recording to the renderer, and ToDeviceInformation and FromInformation carry the camera's IP
 * address through the Properties bag.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using log4net;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.Common
{
  public abstract class VideoDevice : DeviceBase, IOnlineDevice, IVideoDevice
  {
    public override Version Version => new Version(1, 0);

    public override DeviceCategory Category
    {
      get
      {
        return DeviceCategory.VideoCamera;
      }
    }

    public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

    /// <summary>
    /// Stays NotStarted until SetStatus runs, either directly, through the Status setter or from a
    /// renderer event.
    /// </summary>
    private OnlineStatus _status = OnlineStatus.NotStarted;

    public void SetStatus(OnlineStatus status, string message)
    {
      // The previous status is captured before it is overwritten so the event can report the
      // transition; the event fires even when the new status equals the old one.
      var oldStatus = _status;
      _status = status;
      StatusMessage = message;

      StatusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, _status));
    }

    public void Initialize()
    {
    }

    public void Start()
    {
      // Start only asks the renderer to record; the status advances later, when the renderer
      // raises InitializeVideo and then VideoStarted.
      _logger.Debug("Starting video device");
      if (_renderer == null)
      {
        _logger.Debug("Starting video device, but renderer is null");
        return;
      }
      _renderer.StartRecording();
    }

    public void Stop()
    {
      // Ending is set before the renderer check, so the status changes even when no renderer is
      // attached.
      SetStatus(OnlineStatus.Ending, Strings.StoppingVideoStream);
      if (_renderer == null)
        return;
      _renderer.StopRecording();
    }

    public void SetWriter(IRecordingWriter writer)
    {
    }

    public void Parse(SerializedPackage package)
    {
    }

    public void Parse(JsonSerializedPackage package)
    {
    }

    public void ReStart()
    {
    }

    public OnlineStatus Status
    {
      get { return _status; }
      // Setting the property records an empty message, whereas the renderer handlers pass null.
      set { SetStatus(value, ""); }
    }

    public string StatusMessage { get; set; }

    public string IPAddress { get; set; }

    public MediaProfile VideoProfile { get; set; }

    public override bool DynamicTemplate => true;

    public bool RequiresInitialization
    {
      get { return false; }
    }

    public bool IsInitialized
    {
      get { return true; }
    }

    #region video rendering
    private IVideoRenderer _renderer;

    public IVideoRenderer Renderer
    {
      get
      {
        return _renderer;
      }
      set
      {
        // Re-assigning the same instance is skipped, so its handlers are never attached twice.
        if (_renderer != value)
        {
          // Handlers are detached from the outgoing renderer first, so its later events no longer
          // change this device's status.
          if (_renderer != null)
          {
            _renderer.InitializeVideo -= InitializeVideo;
            _renderer.VideoError -= VideoError;
            if (_renderer is IOnlineVideoRenderer renderer)
            {
              renderer.VideoStarted -= VideoStarted;
              renderer.VideoPreviewing -= VideoPreviewing;
            }
          }

          _renderer = value;
          if (_renderer != null)
          {
            _renderer.InitializeVideo += InitializeVideo;
            _renderer.VideoError += VideoError;
            // Renderers that do not implement IOnlineVideoRenderer can drive the status to
            // Starting or Error, but never to Started or Previewing.
            if (_renderer is IOnlineVideoRenderer renderer)
            {
              renderer.VideoStarted += VideoStarted;
              renderer.VideoPreviewing += VideoPreviewing;
            }
          }

        }
      }
    }

    private void VideoStarted(object sender, VideoRendererEventArgs e)
    {
      SetStatus(OnlineStatus.Started, null);
    }

    private void VideoPreviewing(object sender, VideoRendererEventArgs e)
    {
      SetStatus(OnlineStatus.Previewing, null);
    }

    private void VideoError(object sender, VideoErrorEventArgs e)
    {
      SetStatus(OnlineStatus.Error, e.ErrorMessage);
    }

    private void InitializeVideo(object source, VideoRendererEventArgs rendererEvent)
    {
      // The hook receives the renderer carried in the event arguments, not the _renderer field.
      SetStatus(OnlineStatus.Starting, Strings.StartingSideoStream);
      OnInitializeVideo(rendererEvent.Renderer);
    }

    protected abstract void OnInitializeVideo(IVideoRenderer renderer);

    #endregion

    static ILog _logger = LogManager.GetLogger(typeof(VideoDevice));

    #region IOnlineDevice
    /// <summary>
    /// Explicit implementation that forwards to the DataTimeout inherited from the base class.
    /// </summary>
    TimeSpan? IOnlineDevice.DataTimeout => DataTimeout;
    #endregion

    /// <summary>
    /// The newer base's listeners hand on a DeviceInformation, not the device: the camera's type, name,
    /// serial and address; FromInformation makes a camera from it again.
    /// </summary>
    public DeviceInformation ToDeviceInformation()
    {
      // The IPAddress key written here is the same key FromInformation reads back.
      var info = new DeviceInformation { Id = TypeID, Name = Name, TypeName = Name, Serial = Serial, Category = Category, ConnectionType = ConnectionType.Network };
      info.Properties["IPAddress"] = IPAddress;
      return info;
    }

    public static IDevice FromInformation(VideoDevice device, DeviceInformation info)
    {
      device.LoadProperties(info.Properties);
      device.IPAddress = info.Properties.ValueExists("IPAddress", typeof(string)) ? (string)info.Properties["IPAddress"] : null;
      return device;
    }

    public virtual TimeSpan VideoDelay
    {
      get { return TimeSpan.Zero; }
    }
  }
}
