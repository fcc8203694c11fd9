/*
 * Shows one column per video renderer in a five-column table, with a side ribbon that opens zoom,
 * mirror, channel and audio popups for the active renderer. Renderers live in a static map keyed
 * by workspace, so every VideoControl on the same workspace shares one set, which the Renderers
 * getter creates on first use. Playback renderers are built from the recording's video channels at
 * construction when no device is recording, on a click, or on sheet activation.
 * CreateOnlineRenderer adds one live renderer per device. Closing the workspace or disposing the
 * control removes the map entry and disposes its renderers.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;
using VidGrab;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.VideoPlayer
{
    /// <summary>
    /// Contains video channels
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class VideoControl : UserControl
    {
        /// <summary>
        /// Static, so entries outlive any single control. Entries are removed only by
        /// ClearRenderers, which runs when the workspace closes and on Dispose.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<IWorkspace, VideoRenderers> Grabbers = new System.Collections.Generic.Dictionary<IWorkspace, VideoRenderers>();
        private static ILog _logger = LogManager.GetLogger(typeof(VideoControl));

        /// <summary>
        /// Null only for the licensing probe built by the view. The constructor then skips all
        /// setup, and Renderers returns null.
        /// </summary>
        private readonly IWorkspace _workspace;
        private readonly RibbonItem _zoomItem;
        private readonly RibbonItem _mirrorItem;
        private readonly RibbonItem _channelSelectionItem;
        private readonly RibbonItem _audioItem;
        private RibbonControl _ribbonControl;
        private TableLayoutPanel _videoTableLayoutPanel;

        public VideoControl(IWorkspace workspace)
        {
            _workspace = workspace;

            // With no workspace, InitializeComponent is not called, so _ribbonControl and the
            // table stay null and no event is subscribed.
            if (_workspace != null)
            {
                InitializeComponent();
                BackColor = Color.White;

                Text = Strings.Video;

                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);

                _zoomItem = new RibbonItem(Strings.VideoZoom, Strings.VideoZoomDescription, false, Images.Zoom, Images.Zoom);
                _mirrorItem = new RibbonItem(Strings.VideoMirror, Strings.VideoMirrorDescription, false, Images.Mirror, Images.Mirror);
                _channelSelectionItem = new RibbonItem(Strings.VideoChannels, Strings.VideoChannelsDescription, false, Images.Cascade_Windows_16, Images.Cascade_Windows_16);
                _audioItem = new RibbonItem(Strings.Label_Audio, Strings.VideoAudioDescription, false, Images.Speaker_16, Images.Speaker_16);

                _ribbonControl.Items.Add(_zoomItem);
                _ribbonControl.Items.Add(_mirrorItem);
                _ribbonControl.Items.Add(_channelSelectionItem);
                _ribbonControl.Items.Add(_audioItem);

                _videoTableLayoutPanel.Click += VideoTableLayoutPanelClick;
                _videoTableLayoutPanel.Paint += VideoTableLayoutPanelPaint;

                // While a device is recording, playback channels are not built here. Live
                // renderers come through CreateOnlineRenderer, and a later click or sheet
                // activation can still build playback channels.
                if (_workspace.CurrentDevice == null || !_workspace.CurrentDevice.IsRecording())
                {
                    CreateVideoChannels();
                }

                // WorkspaceClosing unsubscribes again as its first step, so ClearRenderers runs
                // once per closing.
                _workspace.Closing += WorkspaceClosing;
            }
        }

        /// <summary>
        /// Workspace is closing. Unsubscribe from workspace events and clear renderers.
        /// </summary>
        private void WorkspaceClosing(object sender, WorkspaceArgs e)
        {
            _workspace.Closing -= WorkspaceClosing;
            ClearRenderers();
        }

        /// <summary>
        /// Draws the hint that a click shows the video
        /// </summary>
        void VideoTableLayoutPanelPaint(object sender, PaintEventArgs e)
        {
            // Centred both ways so the hint sits in the middle of the area until renderer controls
            // cover it.
            var format = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            // Uses this control's ClientRectangle rather than the panel's. The panel fills the
            // control minus the right-docked ribbon, so the text centre sits half a ribbon width
            // right of the panel's own centre.
            e.Graphics.DrawString(Strings.ClickToShowVideo, new Font("Tahoma", 8, FontStyle.Bold), SystemBrushes.GrayText, ClientRectangle, format);
        }

        /// <summary>
        /// Creates the video channels when the panel is clicked
        /// </summary>
        void VideoTableLayoutPanelClick(object sender, EventArgs e)
        {
            CreateVideoChannels();
        }

        /// <summary>
        /// Gets the video renderers for this workspace
        /// </summary>
        public VideoRenderers Renderers
        {
            get
            {
                // Lets the licensing probe, which has no workspace, run without touching the
                // shared map.
                if (_workspace == null)
                {
                    return null;
                }
                VideoRenderers grabbers;
                if (VideoControl.Grabbers.TryGetValue(_workspace, out grabbers))
                {
                    return grabbers;
                }
                // The first access for a workspace stores an empty set, so later calls from any
                // control on that workspace get this same instance.
                grabbers = new VideoRenderers();
                VideoControl.Grabbers[_workspace] = grabbers;
                return grabbers;
            }
        }

        /// <summary>
        /// Called by the view when its sheet becomes the active sheet; it re-runs channel building
        /// for the current recording.
        /// </summary>
        public void SheetActivated()
        {
            CreateVideoChannels();
        }

        private void CreateVideoChannels()
        {
            VideoRenderers renderers = Renderers;
            if (renderers != null)
            {
                // The count is compared against all media channels, audio included. If the shared
                // set already has at least that many renderers, nothing new is built and the
                // existing renderers are placed again into columns 0, 1, 2 and so on. For example,
                // with 2 channels and 1 renderer the else branch creates a renderer for every
                // video channel.
                if (renderers.Items.Length >= _workspace.Recording.MediaChannels.Count)
                {
                    int i = 0;
                    foreach (IVideoRenderer renderer in renderers)
                    {
                        // A renderer that is not itself a Control is shown through its Source cast
                        // to Control.
                        _videoTableLayoutPanel.Controls.Add(renderer is Control ? renderer as Control : renderer.Source as Control, i, 0);
                        // Equal percent widths make the table split the space evenly between used
                        // columns, while unused columns keep the designer's 0 %. Only five column
                        // styles exist, so this indexing needs at most five renderers.
                        _videoTableLayoutPanel.ColumnStyles[i].SizeType = SizeType.Percent;
                        _videoTableLayoutPanel.ColumnStyles[i].Width = 100;
                        i++;
                    }
                }
                else
                {
                    int channelNumber = 0;
                    foreach (var channel in _workspace.Recording.MediaChannels)
                    {
                        // This is a flag test, so a channel whose type includes Video among other
                        // flags also counts. channelNumber counts only video channels: types
                        // Audio, Video, Video give numbers 0 and 1.
                        if ((channel.Type & MediaType.Video) == MediaType.Video)
                        {
                            CreateVideoChannel(channel, channelNumber);
                            channelNumber++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one playback renderer on a new VideoGrabber control and places the grabber in the
        /// next free column, whose index is the renderer count before adding.
        /// </summary>
        private void CreateVideoChannel(IMediaChannel channel, int channelNumber)
        {
            VideoRenderers renderers = Renderers;
            if (renderers != null)
            {
                var videoGrabber = new VideoGrabber();
                videoGrabber.LicenseString = "YOUR-VIDEOGRABBER-LICENSE-KEY";
                videoGrabber.LicenseString = "YOUR-VIDEOGRABBER-RTSP-LICENSE-KEY";
                videoGrabber.VisibleChanged += videoGrabber_VisibleChanged;
                var playbackVideoRenderer = new PlaybackVideoRenderer(channelNumber);
                playbackVideoRenderer.Initialize(videoGrabber, channel, _workspace.Recording);

                // Added before renderers.Add, so Items.Length still equals the new renderer's
                // column index. With two existing renderers, the grabber goes into column 2.
                _videoTableLayoutPanel.Controls.Add(videoGrabber, renderers.Items.Length, 0);
                renderers.Add(playbackVideoRenderer);

                // Math.Min keeps the index inside the five column styles. Each used column gets
                // 100 %, so three renderers take a third of the width each.
                for (var i = 0; i < Math.Min(_videoTableLayoutPanel.ColumnStyles.Count, renderers.Items.Length); i++)
                {
                    _videoTableLayoutPanel.ColumnStyles[i].SizeType = SizeType.Percent;
                    _videoTableLayoutPanel.ColumnStyles[i].Width = 100;
                }
            }
        }

        /// <summary>
        /// Handles VideoGrabber controls and online renderers' OnVideoVisibleChanged, but only
        /// senders implementing IVideoRenderer change anything. The sender's position in the set's
        /// enumeration order is used as its column index, which is collapsed to 0 % when hidden and
        /// set to 100 % when shown.
        /// </summary>
        void videoGrabber_VisibleChanged(object sender, EventArgs e)
        {
            var renderer = sender as IVideoRenderer;
            if (renderer != null)
            {
                int i = 0;
                foreach (IVideoRenderer r in Renderers)
                {
                    if (r == renderer)
                    {
                        break;
                    }
                    i++;
                }
                _videoTableLayoutPanel.ColumnStyles[i].Width = renderer.Visible ? 100 : 0;
            }
        }

        /// <summary>
        /// Leaving the override empty skips base painting, so Paint handlers attached to this
        /// control itself are not raised. The hint is drawn by the table panel's Paint handler
        /// instead.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Each ribbon item opens a new popup seeded from the active renderer's current settings.
        /// Nothing opens while no renderer is active.
        /// </summary>
        void _ribbonControl_ItemClicked(object sender, RibbonItemEventArgs e)
        {
            if (Renderers.Active == null)
            {
                return;
            }
            if (e.Item == _zoomItem)
            {
                var zoomControl = new ZoomControl(Renderers.Active.Zoom);
                zoomControl.ZoomUpdate += control_ZoomUpdate;
                zoomControl.Parent = this;
                // X is the ribbon's left edge minus the popup width, so the popup's right edge
                // touches the ribbon at its top.
                zoomControl.Location = new Point(_ribbonControl.Location.X - zoomControl.Width, _ribbonControl.Top);
                zoomControl.BringToFront();
                zoomControl.Show();
                // Focus goes to the trackbar, so the trackbar's LostFocus is one of the close
                // triggers too.
                zoomControl.Trackbar.Focus();

                // Declared null first so the anonymous method can refer to itself. On the first
                // LostFocus or Leave it detaches from every event it was attached to and hides the
                // popup.
                EventHandler closeDelecate = null;
                closeDelecate = delegate
                {
                    zoomControl.ZoomUpdate -= control_ZoomUpdate;
                    zoomControl.Trackbar.LostFocus -= closeDelecate;
                    zoomControl.LostFocus -= closeDelecate;
                    zoomControl.Leave -= closeDelecate;
                    zoomControl.Hide();
                };

                zoomControl.Trackbar.LostFocus += closeDelecate;
                zoomControl.LostFocus += closeDelecate;
                zoomControl.Leave += closeDelecate;
            }
            else if (e.Item == _mirrorItem)
            {
                var mirrorControl = new MirrorControl(Renderers.Active.Mirror, Renderers.Active.Flip);
                mirrorControl.MirrorUpdate += control_MirrorUpdate;
                mirrorControl.Parent = this;
                mirrorControl.Location = new Point(_ribbonControl.Location.X - mirrorControl.Width, _ribbonControl.Top);
                mirrorControl.BringToFront();
                mirrorControl.Show();
                mirrorControl.Focus();
                mirrorControl.Select();

                // Same self-detaching close handler as the zoom popup, without the trackbar.
                EventHandler closeDelecate = null;
                closeDelecate = delegate
                {
                    mirrorControl.MirrorUpdate -= control_MirrorUpdate;
                    mirrorControl.Leave -= closeDelecate;
                    mirrorControl.LostFocus -= closeDelecate;
                    mirrorControl.Hide();
                };
                mirrorControl.LostFocus += closeDelecate;
                mirrorControl.Leave += closeDelecate;
            }
            else if (e.Item == _channelSelectionItem)
            {
                // Visibility flags are collected in the set's enumeration order, and
                // control_ChannelSelectionUpdate writes them back by index into Items.
                var channelSelections = new System.Collections.Generic.List<bool>();
                foreach (IVideoRenderer renderer in Renderers)
                {
                    channelSelections.Add(renderer.Visible);
                }
                var channelSelectionControl = new ChannelSelectionControl(channelSelections.ToArray());
                channelSelectionControl.ChannelSelectionUpdate += control_ChannelSelectionUpdate;
                channelSelectionControl.Parent = this;
                channelSelectionControl.Location = new Point(_ribbonControl.Location.X - channelSelectionControl.Width, _ribbonControl.Top);
                channelSelectionControl.BringToFront();
                channelSelectionControl.Show();
                channelSelectionControl.Focus();

                EventHandler closeDelecate = null;
                closeDelecate = delegate
                {
                    channelSelectionControl.ChannelSelectionUpdate -= control_ChannelSelectionUpdate;
                    channelSelectionControl.LostFocus -= closeDelecate;
                    channelSelectionControl.Leave -= closeDelecate;
                    channelSelectionControl.Hide();
                };
                channelSelectionControl.LostFocus += closeDelecate;
                channelSelectionControl.Leave += closeDelecate;
            }
            else if (e.Item == _audioItem)
            {
                var audioControl = new AudioControl(Renderers.Active.AudioVolume, Renderers.Active.MuteAudio);
                audioControl.AudioUpdate += control_AudioUpdate;
                audioControl.Parent = this;
                audioControl.Location = new Point(_ribbonControl.Location.X - audioControl.Width, _ribbonControl.Top);
                audioControl.BringToFront();
                audioControl.Show();
                audioControl.Focus();

                EventHandler closeDelecate = null;
                closeDelecate = delegate
                {
                    audioControl.AudioUpdate -= control_AudioUpdate;
                    audioControl.LostFocus -= closeDelecate;
                    audioControl.Leave -= closeDelecate;
                    audioControl.Hide();
                };
                audioControl.LostFocus += closeDelecate;
                audioControl.Leave += closeDelecate;
            }
        }

        /// <summary>
        /// Index i of the selection array maps to Items[i], matching the order in which the array
        /// was built.
        /// </summary>
        void control_ChannelSelectionUpdate(object sender, ChannelSelectionControl.ChannelSelectionEventArgs e)
        {
            for (var i = 0; i < e.ChannelSelections.Length; i++)
            {
                Renderers.Items[i].Visible = e.ChannelSelections[i];
            }
        }

        void control_AudioUpdate(object sender, AudioControl.AudioEventArgs e)
        {
            if (Renderers.Active == null)
            {
                return;
            }
            Renderers.Active.AudioVolume = e.Volume;
            Renderers.Active.MuteAudio = e.Mute;
        }

        void control_MirrorUpdate(object sender, MirrorControl.MirrorEventArgs e)
        {
            if (Renderers.Active == null)
            {
                return;
            }
            Renderers.Active.Flip = e.Flip;
            Renderers.Active.Mirror = e.Mirror;
            // Refresh runs after both flags are set, so the renderer redraws once with the new
            // mirror and flip settings.
            Renderers.Active.Refresh();
        }

        void control_ZoomUpdate(object sender, ZoomControl.ZoomEventArgs e)
        {
            Renderers.Active.Zoom = e.Zoom;
        }

        /// <summary>
        /// Returns a live renderer for the device: either an existing one whose Device is the same
        /// object, or a new OnlineVideoRenderer in the next column. Returns null when the device is
        /// not a video device, has no video profile, or there is no workspace.
        /// </summary>
        internal IVideoRenderer CreateOnlineRenderer(IDevice device, int channelNumber)
        {
            var videoDevice = device as IVideoDevice;

            if (videoDevice == null || videoDevice.VideoProfile == null)
            {
                _logger.Debug($"Not creating online renderer, is videodevice null {videoDevice == null}, is video profile null {videoDevice?.VideoProfile == null}");
                return null;
            }

            VideoRenderers renderers = Renderers;
            if (renderers != null)
            {
                var onlineVideoRenderer = GetExistingRenderer(device);
                if (onlineVideoRenderer != null)
                {
                    _logger.Debug("Video control exist returning old");
                    return onlineVideoRenderer;
                }


                // The lock on the shared set guards the channel lookup, removal, add and column
                // update. GetExistingRenderer locks the same object while it searches.
                lock (renderers)
                {
                    _logger.Debug("Creating video renderer for: " + device.ID.ToString());

                    // The recording's media channel with this number is reused. If none exists, a
                    // Video channel with that number is created and added to the recording, so the
                    // renderer has a channel to initialize against.
                    var videoChannel = _workspace.Recording.MediaChannels.FirstOrDefault(x => x.ChannelNumber == channelNumber);
                    if (videoChannel == null)
                    {
                        _logger.Debug($"Creating video channel, channelNumber : {channelNumber}");
                        videoChannel = new MediaChannel(MediaType.Video, channelNumber);
                        _workspace.Recording.MediaChannels.Add(videoChannel);
                    }
                    renderers.Remove(channelNumber);
                    onlineVideoRenderer = new OnlineVideoRenderer
                    {
                        Dock = DockStyle.Fill
                    };
                    onlineVideoRenderer.InitializeRecording(_workspace.Recording, device, videoChannel);
                    onlineVideoRenderer.OnVideoVisibleChanged += videoGrabber_VisibleChanged;
                    // Renderers.Items.Length is read before Add, so it is the new renderer's
                    // column index, as in CreateVideoChannel.
                    _videoTableLayoutPanel.Controls.Add(onlineVideoRenderer, Renderers.Items.Length, 0);
                    renderers.Add(onlineVideoRenderer);

                    for (var i = 0; i < Math.Min(_videoTableLayoutPanel.ColumnStyles.Count, Renderers.Items.Length); i++)
                    {
                        _videoTableLayoutPanel.ColumnStyles[i].SizeType = SizeType.Percent;
                        _videoTableLayoutPanel.ColumnStyles[i].Width = 100;
                    }
                }
                return onlineVideoRenderer;
            }
            _logger.Debug("Renderers is null");
            _logger.Debug("Returning null for online renderer");
            return null;
        }

        /// <summary>
        /// Matches by reference, so a different device object with the same ID does not match and
        /// gets a new renderer.
        /// </summary>
        private OnlineVideoRenderer GetExistingRenderer(IDevice device)
        {
            var renderers = Renderers;
            OnlineVideoRenderer match;
            if (renderers != null)
            {
                lock (renderers)
                {
                    match = renderers
                        .OfType<OnlineVideoRenderer>()
                        .FirstOrDefault(control => ReferenceEquals(control.Device, device));
                }
            }
            else
            {
                return null;
            }

            return match;
        }

        /// <summary>
        /// Only renderers that are Controls leave the table. Their column is set to 0 % so the
        /// remaining columns take its space, and the control is then disposed.
        /// </summary>
        public void RemoveRenderer(IVideoRenderer renderer)
        {
            var control = renderer as Control;
            if (control == null)
            {
                return;
            }

            var column = _videoTableLayoutPanel.GetColumn(control);
            _videoTableLayoutPanel.ColumnStyles[column].Width = 0;
            _videoTableLayoutPanel.Controls.Remove(control);
            control.Dispose();
        }

        /// <summary>
        /// Base disposal runs first. ClearRenderers then drops this workspace's entry from the
        /// shared map and disposes its renderers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ClearRenderers();
        }

        /// <summary>
        /// Disposes old renderers
        /// </summary>
        internal void ClearRenderers()
        {
            // The ContainsKey check stops the Renderers getter from creating a fresh empty set
            // just to clear it.
            if (_workspace != null && Grabbers != null && Grabbers.ContainsKey(_workspace))
            {
                VideoRenderers renderers = Renderers;
                if (renderers != null)
                {
                    foreach (IVideoRenderer renderer in renderers)
                    {
                        RemoveRenderer(renderer);
                        renderer.Dispose();
                    }
                    // Emptied only after the loop, because the set is being enumerated above.
                    renderers.Clear();
                }
                // Removing the key means the next Renderers access for this workspace starts a new
                // set.
                Grabbers.Remove(_workspace);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ribbonControl = new BraneRix.UI.Forms.RibbonControl();
            this._videoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // _ribbonControl
            // 
            this._ribbonControl.BackColor = System.Drawing.Color.Transparent;
            this._ribbonControl.Dock = System.Windows.Forms.DockStyle.Right;
            this._ribbonControl.Location = new System.Drawing.Point(217, 0);
            this._ribbonControl.Name = "_ribbonControl";
            this._ribbonControl.Size = new System.Drawing.Size(18, 150);

            this._ribbonControl.TabIndex = 0;
            this._ribbonControl.ItemClicked += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbonControl_ItemClicked);
            // 
            // _videoTableLayoutPanel
            // 
            this._videoTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._videoTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this._videoTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this._videoTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this._videoTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this._videoTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._videoTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._videoTableLayoutPanel.Name = "_videoTableLayoutPanel";
            this._videoTableLayoutPanel.RowCount = 1;
            this._videoTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._videoTableLayoutPanel.Size = new System.Drawing.Size(217, 150);
            this._videoTableLayoutPanel.TabIndex = 1;
            this._videoTableLayoutPanel.ColumnCount = 5;
            // 
            // VideoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._videoTableLayoutPanel);
            this.Controls.Add(this._ribbonControl);
            this.Name = "VideoControl";
            this.Size = new System.Drawing.Size(235, 150);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
