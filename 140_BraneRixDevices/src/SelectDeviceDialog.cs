/*
 * Shows the device manager's devices as an owner-drawn row of cells (image, label, serial) and
 * lets the user select, edit, configure or remove one. Initialize must run before the first timer
 * tick: it stores the workspace, subscribes to device add and remove events, fills the list and
 * picks the starting selection. Those events only set a flag, and the one-second timer rebuilds
 * the list on the UI thread and toggles a scanning spinner. Selection and hover are kept as
 * device-manager entries, so they survive rebuilds, and UpdateButtons derives the buttons from the
 * selected device. Closing unsubscribes everything and clears the workspace.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.Devices
{
    public class SelectDeviceDialog : Form
    {
        /// <summary>
        /// One drawn cell: the rectangles computed by UpdateItemsLayout, plus what DrawItem paints
        /// into them.
        /// </summary>
        public class ListEntry
        {
            /// <summary>
            /// Image cell of 168 by 108 pixels in _containerPanel coordinates; DrawItem also
            /// centres the image horizontally from its left edge.
            /// </summary>
            public Rectangle Bounds { get; set; }
            /// <summary>
            /// Label row directly below Bounds, as wide as the cell and one measured text line
            /// high.
            /// </summary>
            public RectangleF TextBounds { get; set; }
            /// <summary>
            /// Serial row starting 2 pixels below TextBounds; the selection frame covers it, but
            /// mouse hit-testing does not.
            /// </summary>
            public RectangleF SerialTextBounds { get; set; }
            public Image Image { get; set; }
            /// <summary>
            /// When set, drawn in place of DeviceEntry.Label.
            /// </summary>
            public string ProxyLabel { get; set; }
            public IDeviceEntry DeviceEntry { get; set; }
            /// <summary>
            /// Access-point cells keep a fixed placeholder image that status changes do not
            /// replace, and their second line shows an address or an access-point count.
            /// </summary>
            public bool IsAccessPoint { get; set; }
        }

        /// <summary>
        /// Panel with DoubleBuffered on, so the full repaint that follows every hover and selection
        /// change is composed off-screen before it is shown.
        /// </summary>
        public class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                DoubleBuffered = true;
            }
        }

        /// <summary>
        /// Displayed cells in left-to-right order; cleared and rebuilt by PopulateDevices.
        /// </summary>
        private List<ListEntry> _deviceEntries = new List<ListEntry>();
        /// <summary>
        /// Hover and selection hold the device manager's entry objects rather than ListEntry cells,
        /// so they can still be matched after the cells are rebuilt.
        /// </summary>
        private IDeviceEntry _hoverEntry;
        private IDeviceEntry _selectedEntry;
        private IDevice _selectedDevice;
        private IWorkspace _workspace;
        private bool _selectAndStartButtonClicked;
        /// <summary>
        /// Every access-point delegate device the manager knows, even though the list shows at most
        /// one access-point cell; its count drives the access-point text and the chooser in
        /// OnConfigureAccessPointClick.
        /// </summary>
        private List<IDelegateDevice> _delegateDevices;

        /// <summary>
        /// Set by device add and remove events and consumed on the next timer tick.
        /// </summary>
        private bool _deviceListNeedsRefreshing;
        private Timer _scanningCheckTimer;
        /// <summary>
        /// Reset on each rebuild; once the first access-point device has been seen, later ones are
        /// skipped.
        /// </summary>
        private bool _accessEntrySet;

        private System.ComponentModel.IContainer components = null;
        private Label _selectDeviceTitleLabel;
        private Button _selectButton;
        private Button _doneButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel _editSelectedDeviceLink;
        private FlowLayoutPanel flowLayoutPanel2;
        private Panel _commandPanel;
        private Panel _conentPanel;
        private DoubleBufferedPanel _containerPanel;
        private Button _configureAccessPointLink;
        private PictureBox _spinnerImageBox;
        private Label _noDevicesFoundLabel;
        private LinkLabel _removeDeviceLinkLabel;

        public SelectDeviceDialog()
        {
            InitializeComponent();
            // A Forms timer ticks on the UI thread; its handler reads _workspace, so Initialize
            // must have run before the first tick is processed.
            _scanningCheckTimer = new Timer();
            _scanningCheckTimer.Interval = 1000;
            _scanningCheckTimer.Tick += OnDeviceScanCheckerTick;
            _scanningCheckTimer.Enabled = true;
            _doneButton.Text = Strings.Close;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Releases the timer so that no further tick handler runs once the dialog has closed.
            _scanningCheckTimer.Dispose();
            _scanningCheckTimer = null;

            base.OnClosed(e);
        }

        private void OnDeviceScanCheckerTick(object sender, EventArgs e)
        {
            if (_workspace.Application.DeviceManager.Devices.ScanInProgress)
            {
                // Assigned only when empty, so the image is not reassigned on every tick while the
                // scan continues.
                if (_spinnerImageBox.Image == null)
                {
                    _spinnerImageBox.Image = Properties.Resources.spinner;
                }
            }
            else
            {
                _spinnerImageBox.Image = null;
            }

            // Any number of add and remove events since the previous tick lead to a single
            // PopulateDevices call.
            if (_deviceListNeedsRefreshing)
            {
                PopulateDevices();
            }
        }

        public void Initialize(IWorkspace workspace)
        {
            _delegateDevices = new List<IDelegateDevice>();
            _workspace = workspace;
            // Removed again in OnClosing; both handlers only flag a rebuild.
            _workspace.Application.DeviceManager.Devices.DeviceAdded += OnDeviceAdded;
            _workspace.Application.DeviceManager.Devices.DeviceRemoved += OnDeviceRemoved;

            PopulateDevices();

            // Restores the selection from the saved active device serial. The loop does not break,
            // so if several cells share that serial, the last one wins.
            var activeDeviceSerial = workspace.Application.Settings.GetStringValue("ActiveDeviceSerial", "");
            foreach (var entry in _deviceEntries)
            {
                if (entry.DeviceEntry.Serial == activeDeviceSerial)
                {
                    _selectedEntry = entry.DeviceEntry;
                    _selectedDevice = _workspace.Application.DeviceManager.Devices.Find(_selectedEntry);
                }
            }
            // Without a match the first cell is selected; with no cells nothing is selected and
            // UpdateButtons disables Select and Edit.
            if (_selectedEntry == null && _deviceEntries.Count > 0)
            {
                _selectedEntry = _deviceEntries[0].DeviceEntry;
                _selectedDevice = _workspace.Application.DeviceManager.Devices.Find(_selectedEntry);
            }

            UpdateButtons();
        }

        private void PopulateDevices()
        {
            // Cleared before rebuilding; events that arrive afterwards set it again and trigger
            // another rebuild on a later tick.
            _deviceListNeedsRefreshing = false;

            UpdateDelegateDevices();

            // Must run while _deviceEntries still holds the old cells: it detaches StatusChanged
            // from their devices, and AddDeviceEntryToListView subscribes again, so handlers do
            // not pile up across rebuilds.
            UnlinkDevices();

            // Captured before Clear because the getter searches _deviceEntries; it is reassigned
            // afterwards so that the selection maps onto the rebuilt cells.
            var selected = SelectedEntry;
            _deviceEntries.Clear();
            _accessEntrySet = false;
            foreach (var deviceEntry in _workspace.Application.DeviceManager.Devices.Entries)
            {
                AddDeviceEntryToListView(deviceEntry);
            }

            if (selected != null)
            {
                SelectedEntry = selected;
            }

            UpdateButtons();
        }

        /// <summary>
        /// Only flags the change; the rebuild happens on the next timer tick.
        /// </summary>
        private void OnDeviceRemoved(object sender, DeviceEventArgs e)
        {
            _deviceListNeedsRefreshing = true;
        }

        private void OnDeviceAdded(object sender, DeviceEventArgs e)
        {
            _deviceListNeedsRefreshing = true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Handlers are detached and status subscriptions removed before _workspace is cleared,
            // because UnlinkDevices resolves devices through it. A status call that is still
            // queued afterwards stops at the _workspace null check in OnlineDeviceStatusChanged.
            _workspace.Application.DeviceManager.Devices.DeviceAdded -= OnDeviceAdded;
            _workspace.Application.DeviceManager.Devices.DeviceRemoved -= OnDeviceRemoved;

            UnlinkDevices();

            _workspace = null;

            base.OnClosing(e);
        }

        /// <summary>
        /// Detaches the status handler from the device behind each current cell; devices that are
        /// not online devices are passed over.
        /// </summary>
        private void UnlinkDevices()
        {
            IDevice device;
            foreach (var item in _deviceEntries)
            {
                device = _workspace.Application.DeviceManager.Devices.Find(item.DeviceEntry);

                var onlineDevice = device as IOnlineDevice;
                if (onlineDevice != null)
                {
                    onlineDevice.StatusChanged -= OnlineDeviceStatusChanged;
                }
            }
        }

        /// <summary>
        /// Traced through the checks, a cell is added only for a device that is an IOnlineDevice,
        /// is not a support device and is not an IVirtualDevice. A null lookup is marked online but
        /// then leaves at the virtual check. At most one access point is added per rebuild, and
        /// _accessEntrySet is set before the other filters run, so an access point rejected by them
        /// still blocks later ones.
        /// </summary>
        private void AddDeviceEntryToListView(IDeviceEntry entry)
        {
            var device = _workspace.Application.DeviceManager.Devices.Find(entry);
            bool isVirtualDevice = device is IVirtualDevice;
            bool isOnlineDevice = device is IOnlineDevice;
            // && binds tighter than ||, so this reads (online and a support device) or virtual;
            // either case returns at the check below.
            bool isVisibleOnlineDevice = isOnlineDevice && ((IOnlineDevice)device).IsSupportDevice || isVirtualDevice;

            bool isAccessPoint = device is IDelegateDevice && device.DeviceInfo.Category == DeviceCategory.DeviceProxy;
            if (isAccessPoint && _accessEntrySet)
            {
                return;
            }

            if (isAccessPoint)
            {
                _accessEntrySet = true;

            }
            if (device == null)
            {
                isOnlineDevice = true;
            }

            if (!isOnlineDevice)
            {
                return;
            }

            if (isVisibleOnlineDevice)
            {
                return;
            }

            var onlineDevice = device as IOnlineDevice;
            if (onlineDevice != null)
            {
                // Undone by UnlinkDevices on the next rebuild or when the dialog closes.
                onlineDevice.StatusChanged += OnlineDeviceStatusChanged;
            }
            else if (!isVirtualDevice)
            {
                return;
            }

            Image image = DeviceUtilities.CreateDeviceImage(device, _workspace, new Size(108, 108), false);
            var e = new ListEntry { DeviceEntry = entry, Bounds = Rectangle.Empty, Image = image };

            e.IsAccessPoint = isAccessPoint;
            if (isAccessPoint)
            {
                // Access points show a fixed label and placeholder image instead of the generated
                // device image.
                e.ProxyLabel = Strings.UnconfiguredAccessPoint;
                e.Image = Properties.Resources.questionaMark;
            }
            _deviceEntries.Add(e);
            // Layout is recomputed after each addition, so the whole row is re-centred for the new
            // cell count.
            UpdateItemsLayout();
            _containerPanel.Invalidate();

            // The first added cell removes _noDevicesFoundLabel from the panel permanently; it is
            // not shown again, even if a later rebuild adds nothing.
            if (_noDevicesFoundLabel != null)
            {
                _noDevicesFoundLabel.Parent = null;
                _noDevicesFoundLabel = null;
            }
        }

        private void OnlineDeviceStatusChanged(object sender, OnlineStatusChangeEventArgs e)
        {
            // When the event is raised off the UI thread, the call is re-posted asynchronously
            // with the same arguments.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<OnlineStatusChangeEventArgs>(OnlineDeviceStatusChanged), new[] { sender, e });
                return;
            }

            // A re-posted call can run after OnClosing has cleared _workspace; in that case it
            // does nothing.
            if (_workspace == null)
            {
                return;
            }

            var device = e.Device as IDevice;
            // One image is built and shared by every non-access-point cell that resolves to the
            // same device.
            var image = DeviceUtilities.CreateDeviceImage(device, _workspace, new Size(108, 108), false);
            foreach (var item in _deviceEntries)
            {
                if (!item.IsAccessPoint && _workspace.Application.DeviceManager.Devices.Find(item.DeviceEntry) == device)
                {
                    item.Image = image;
                }
            }

            // Whether Select is enabled depends on Status, so the buttons are re-evaluated.
            UpdateButtons();
            _containerPanel.Invalidate();
            _containerPanel.Update();
        }


        public IDevice SelectedDevice
        {
            get { return _selectedDevice; }
        }

        /// <summary>
        /// The getter matches by Serial, so if several cells share a serial, the first is returned.
        /// The setter resolves a non-null value to the identical entry in the manager's list, then
        /// looks up _selectedDevice from it, updates the buttons and repaints the panel
        /// synchronously.
        /// </summary>
        public ListEntry SelectedEntry
        {
            get
            {
                if (_selectedEntry == null)
                {
                    return null;
                }

                var selectedItem = _deviceEntries.FirstOrDefault(entry => entry.DeviceEntry.Serial == _selectedEntry.Serial);
                return selectedItem;
            }
            set
            {
                if ((object)value != _selectedEntry)
                {
                    if (value != null)
                    {
                        foreach (var device in _workspace.Application.DeviceManager.Devices.Entries)
                        {
                            if (device == value.DeviceEntry)
                            {
                                _selectedEntry = device;
                                break;
                            }
                        }
                    }

                    if (_selectedEntry == null)
                    {
                        _selectedDevice = null;
                    }
                    else
                    {
                        _selectedDevice = _workspace.Application.DeviceManager.Devices.Find(_selectedEntry);
                    }

                    UpdateButtons();

                    _containerPanel.Invalidate();
                    _containerPanel.Update();
                }
            }
        }

        /// <summary>
        /// The getter matches the stored manager entry by reference. The setter clears hover first,
        /// leaves it null when the value is null or not among the manager entries, and repaints on
        /// every call, including calls from each mouse move.
        /// </summary>
        public ListEntry HoverEntry
        {
            get
            {
                foreach (var item in _deviceEntries)
                {
                    if (item.DeviceEntry == _hoverEntry)
                    {
                        return item;
                    }
                }
                return null;
            }
            set
            {
                _hoverEntry = null;
                if (value != null)
                {
                    foreach (var device in _workspace.Application.DeviceManager.Devices.Entries)
                    {
                        if (device == value.DeviceEntry)
                        {
                            _hoverEntry = device;
                            break;
                        }
                    }
                }
                _containerPanel.Invalidate();
                _containerPanel.Update();
            }
        }

        /// <summary>
        /// For an access point, Select is hidden, Configure is shown, Edit is disabled and Remove
        /// is shown only if IsRemovableAccessPoint agrees. Otherwise Select is shown, and an online
        /// device enables Select and Edit only while Available; for example, when the selected
        /// device leaves Available, the StatusChanged path calls this and Select turns disabled.
        /// </summary>
        private void UpdateButtons()
        {
            if (SelectedEntry != null)
            {
                _selectButton.Text = Strings.Select;
                IDevice device = _workspace.Application.DeviceManager.Devices.Find(SelectedEntry.DeviceEntry);
                bool isAccessPoint = device is IDelegateDevice && device.DeviceInfo.Category == DeviceCategory.DeviceProxy;
                if (isAccessPoint)
                {
                    _editSelectedDeviceLink.Enabled = false;
                    _configureAccessPointLink.Visible = true;
                    _selectButton.Visible = false;
                    _removeDeviceLinkLabel.Visible = IsRemovableAccessPoint(device);
                    return;
                }

                _removeDeviceLinkLabel.Visible = false;
                _configureAccessPointLink.Visible = false;
                _selectButton.Visible = true;
                if (device is ICompositeDevice)
                {
                    _editSelectedDeviceLink.Enabled = true;
                }
                if (device is IOnlineDevice)
                {
                    var onlineDevice = device as IOnlineDevice;
                    _selectButton.Enabled = onlineDevice.Status == OnlineStatus.Available;
                    _editSelectedDeviceLink.Enabled = _selectButton.Enabled;
                }
                else if (device is IDownloadDevice)
                {
                    _selectButton.Enabled = SelectedEntry != null;
                }
            }
            else
            {
                _selectButton.Enabled = false;
                _editSelectedDeviceLink.Enabled = false;
                _removeDeviceLinkLabel.Visible = false;
            }

            if (_selectButton.Enabled)
            {
                foreach (IWorkspace workspace in _workspace.Application.Workspaces)
                {
                    if (workspace.CurrentDevice == _selectedDevice)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removable when the plugin registered under the device's ID is an IDevicePlugin reporting
        /// CanCreate; any other lookup result, including none, gives false.
        /// </summary>
        private bool IsRemovableAccessPoint(IDevice selectedDevice)
        {
            var device = _workspace.Application.Plugins.Find(selectedDevice.ID) as IDevicePlugin;
            return device != null && device.CanCreate;
        }

        /// <summary>
        /// Records the choice so that, after an OK result, the caller can tell it apart through
        /// SelectAndStartRecordingClicked.
        /// </summary>
        private void OnSelectAndStartButtonClicked(object sender, EventArgs e)
        {
            _selectAndStartButtonClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        public bool SelectAndStartRecordingClicked
        {
            get { return _selectAndStartButtonClicked; }
        }

        private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
        {
        }

        private void OnEditSelectedDeviceClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Modal edit; the list is rebuilt only when the edit dialog returns OK, and the dialog
            // is disposed afterwards.
            var editDialog = new EditDeviceDialog(_selectedEntry, SelectedDevice);
            editDialog.Initialize(_workspace);

            if (editDialog.ShowDialog() == DialogResult.OK)
            {
                PopulateDevices();
            }
            editDialog.Dispose();
        }

        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            // Assigning null and then the same cell makes the setter run again, re-resolving
            // _selectedDevice before the device list is saved. The button's OK DialogResult then
            // closes the dialog.
            var n = SelectedEntry;
            SelectedEntry = null;
            SelectedEntry = n;
            _workspace.Application.DeviceManager.Devices.Save(_workspace.Application.LocalData);
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // The device list is saved on Cancel as well as on OK.
            _workspace.Application.DeviceManager.Devices.Save(_workspace.Application.LocalData);
        }

        private void _configureLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ManageAccessPoint(SelectedDevice);    
        }

        /// <summary>
        /// Collects each manager entry whose device is a delegate device in the DeviceProxy
        /// category, then re-lays out the cells and repaints the whole form synchronously.
        /// </summary>
        private void UpdateDelegateDevices()
        {
            _delegateDevices.Clear();

            bool isAccessPoint;
            IDevice device;
            IDelegateDevice delegateDevice;
            foreach (var entry in _workspace.Application.DeviceManager.Devices.Entries)
            {
                device = _workspace.Application.DeviceManager.Devices.Find(entry);

                delegateDevice = device as IDelegateDevice;
                if (delegateDevice != null)
                {
                    isAccessPoint = device.DeviceInfo.Category == DeviceCategory.DeviceProxy;
                    if (isAccessPoint)
                    {
                        _delegateDevices.Add(delegateDevice);    
                    }
                }
            }

            UpdateItemsLayout();
            Refresh();
        }

        private void ManageAccessPoint(IDevice device)
        {
            // Routes the call to the workspace's IDeviceUIHandler service; if that service is
            // absent, nothing happens.
            var handler = ((IServiceProvider)_workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            if (handler == null)
            {
                return;
            }
            handler.ManageDevice(_workspace, device);
        }

        private void OnPaintPanelAvailable(object sender, PaintEventArgs e)
        {
        }

        private void OnContentPanelPaint(object sender, PaintEventArgs e)
        {
            // Separator lines one pixel above and along the bottom edge of _containerPanel,
            // spanning the form width.
            e.Graphics.DrawLine(Pens.LightGray, 0, _containerPanel.Top - 1, Width, _containerPanel.Top - 1);
            e.Graphics.DrawLine(Pens.LightGray, 0, _containerPanel.Bottom, Width, _containerPanel.Bottom);
        }

        private void UpdateItemsLayout()
        {
            // Cells go in a single row. X starts at -168, so the first cell lands at 15 and each
            // following one at the previous right edge plus 15 (15, 198, 381...). The row is then
            // shifted by half of the _conentPanel width left over past the last right edge: two
            // cells end at 366, so in a 600-wide panel the margin is 117 and the cells sit at 132
            // and 315.
            var cellBounds = new Rectangle(-168, 0, 168, 108);
            foreach (var item in _deviceEntries)
            {
                cellBounds.X = cellBounds.Right + 15;
                cellBounds.Y = 55;
                item.Bounds = cellBounds;
            }

            int margin = _conentPanel.Width - cellBounds.Right;
            margin /= 2;

            Rectangle bounds;
            foreach (var item in _deviceEntries)
            {
                bounds = item.Bounds;
                bounds.X += margin;
                item.Bounds = bounds;
            }

            foreach (var item in _deviceEntries)
            {
                // Row heights come from measuring with the form Font; widths stay at the cell
                // width, and DrawItem's EndEllipsis flag trims longer text.
                string text = item.ProxyLabel ?? item.DeviceEntry.Label;
                RectangleF textBounds = item.Bounds;
                textBounds.Y = textBounds.Bottom;
                SizeF size = TextRenderer.MeasureText(text, Font);
                textBounds.Size = new SizeF(textBounds.Width, size.Height);
                item.TextBounds = textBounds;

                RectangleF serialNumberBounds = textBounds;
                size = TextRenderer.MeasureText(item.DeviceEntry.Serial, Font);
                serialNumberBounds.Size = new SizeF(serialNumberBounds.Width, size.Height);
                serialNumberBounds.Y = textBounds.Bottom + 2;
                item.SerialTextBounds = serialNumberBounds;
            }
        }

        private void OnContainerPanelPaint(object sender, PaintEventArgs e)
        {
            foreach (var item in _deviceEntries)
            {
                DrawItem(e, item);
            }
        }

        private void DrawItem(PaintEventArgs e, ListEntry entry)
        {
            Rectangle bounds = entry.Bounds;
            RectangleF textBounds = entry.TextBounds;
            RectangleF serialNumberBounds = entry.SerialTextBounds;
            // The selection frame encloses the image cell, the label row and the serial row, plus
            // 2 pixels on each side.
            RectangleF selectionBounds = RectangleF.Union(bounds, textBounds);
            selectionBounds = RectangleF.Union(selectionBounds, serialNumberBounds);
            selectionBounds.Inflate(2, 2);

            // Centres narrower images in the 168-pixel cell: a 108-wide image gets a margin of 30,
            // while wider images stay at the left edge.
            int margin = (168 - entry.Image.Width) / 2;
            if (margin > 0)
            {
                bounds.X += margin;
            }
            e.Graphics.DrawImageUnscaled(entry.Image, bounds.Left, bounds.Top, bounds.Width, bounds.Height);

            TextFormatFlags flags = TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine;
            if (entry.IsAccessPoint)
            {
                var device = _workspace.Application.DeviceManager.Devices.Find(entry.DeviceEntry);
                // The second line is the serial, with the IPAddress property appended in
                // parentheses when it is present and differs. When more than one access point is
                // known, the whole line is replaced by the access-point count text.
                var serial = device != null ? device.Properties.GetString("IPAddress", string.Empty) : string.Empty;

                string sn = entry.DeviceEntry.Serial;
                if (!string.IsNullOrEmpty(serial) && (sn != serial))
                {
                    sn += " (" + serial + ")";
                }

                if (_delegateDevices.Count > 1)
                {
                    sn = string.Format(Resources.Strings.AcessPointsWithParameter, _delegateDevices.Count);
                }

                TextRenderer.DrawText(e.Graphics, entry.ProxyLabel ?? entry.DeviceEntry.Label, Font, Rectangle.Truncate(textBounds), Color.Black, Color.White, flags);
                // Font two points smaller, created for each paint and disposed right after
                // drawing.
                using (var font = new Font(Font.FontFamily, Font.Size - 2))
                {
                    TextRenderer.DrawText(e.Graphics, sn, font, Rectangle.Truncate(serialNumberBounds), SystemColors.GrayText, Color.White, flags);    
                }
                
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, entry.ProxyLabel ?? entry.DeviceEntry.Label, Font, Rectangle.Truncate(textBounds), Color.Black, Color.White, flags);
                TextRenderer.DrawText(e.Graphics, entry.DeviceEntry.Serial, Font, Rectangle.Truncate(serialNumberBounds), SystemColors.GrayText, Color.White, flags);
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The pen is recoloured before use; selection takes precedence over hover, and any
            // other cell gets no frame.
            using (var borderPen = new Pen(Color.Green, 2))
            {
                if (entry == SelectedEntry)
                {
                    borderPen.Color = Color.SteelBlue;
                    e.Graphics.DrawRectangle(borderPen, Rectangle.Truncate(selectionBounds));
                }
                else if (entry == HoverEntry)
                {
                    borderPen.Color = Color.WhiteSmoke;
                    e.Graphics.DrawRectangle(borderPen, Rectangle.Truncate(selectionBounds));
                }
            }
        }

        /// <summary>
        /// Fills bounds into a bitmap at one fifth scale (168 by 108 gives 33 by 21) and stretches
        /// it across ClientRectangle under a 50,50 offset, clipping out bounds grown by one pixel
        /// (two in height). Save and Restore return the canvas transform, clip and modes
        /// afterwards.
        /// </summary>
        private void DrawBorder(Graphics canvas, Rectangle bounds, Color color)
        {
            var state = canvas.Save();

            var bmp = new Bitmap(bounds.Width / 5, bounds.Height / 5);
            var path = new GraphicsPath();
            path.AddRectangle(bounds);
            var g = Graphics.FromImage(bmp);
            var matrix = new Matrix(0.2f, 0, 0, 0.2f, -0.2f, -0.2f);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Transform = matrix;
            var pen = new Pen(Color.CornflowerBlue, 2);
            g.DrawPath(pen, path);
            g.FillPath(Brushes.CornflowerBlue, path);
            g.Dispose();

            canvas.Transform = new Matrix(1, 0, 0, 1, 50, 50);
            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            canvas.InterpolationMode = InterpolationMode.HighQualityBicubic;
            var exclude = bounds;
            exclude.Inflate(1, 1);
            exclude.Height += 1;
            canvas.SetClip(exclude, CombineMode.Exclude);
            canvas.DrawImage(bmp, ClientRectangle, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
            path.Dispose();

            canvas.Restore(state);
        }

        /// <summary>
        /// The hit test uses only the image and label rows, so pointing at the serial row counts as
        /// outside; the first matching cell wins.
        /// </summary>
        private void OnContainerPanelMouseMove(object sender, MouseEventArgs e)
        {
            Rectangle bounds;
            RectangleF textBounds;
            RectangleF selectionBounds;
            foreach (var item in _deviceEntries)
            {
                bounds = item.Bounds;
                textBounds = item.TextBounds;
                selectionBounds = RectangleF.Union(bounds, textBounds);
                if (selectionBounds.Contains(new Point(e.X, e.Y)))
                {
                    HoverEntry = item;
                    return;
                }
            }
            HoverEntry = null;
        }

        /// <summary>
        /// Same hit test as mouse move; a press inside a cell selects that cell.
        /// </summary>
        private void OnContainerPanelMouseDown(object sender, MouseEventArgs e)
        {
            Rectangle bounds;
            RectangleF textBounds;
            RectangleF selectionBounds;
            foreach (var item in _deviceEntries)
            {
                bounds = item.Bounds;
                textBounds = item.TextBounds;
                selectionBounds = RectangleF.Union(bounds, textBounds);
                if (selectionBounds.Contains(new Point(e.X, e.Y)))
                {
                    SelectedEntry = item;
                    return;
                }
            }
            SelectedEntry = null;
        }

        private void OnConfigureAccessPointClick(object sender, EventArgs e)
        {
            // With several access points, the user picks one in a chooser and, on OK, that one is
            // managed; a single one is managed directly, and with none nothing happens. The loop
            // walks a copy, so it is unaffected if _delegateDevices is rebuilt meanwhile.
            if (_delegateDevices.Count > 1)
            {
                using (var dialog = new SelectBetweenAccessPointsForm(_delegateDevices))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    if ((dialog.ShowDialog(this) == DialogResult.OK))
                    {
                        ManageAccessPoint((IDevice)dialog.SelectedItem);
                    }
                }
            }
            else
            {
                foreach (var delegateDevice in _delegateDevices.ToArray())
                {
                    ManageAccessPoint((IDevice)delegateDevice);
                }
            }
        }

        private void OnContainerPanelDoubleClick(object sender, EventArgs e)
        {
            // Acts on _selectedDevice, which the preceding MouseDown set to the clicked cell. The
            // dialog closes with OK only for a delegate device that has a DelegatedDevice, and an
            // online device must also be Available; the list is saved first.
            if (HoverEntry != null && _selectButton.Enabled)
            {
                if (_selectedDevice is IOnlineDevice)
                {
                    var onlineDevice = _selectedDevice as IOnlineDevice;
                    if (onlineDevice.Status != OnlineStatus.Available)
                    {
                        return;
                    }
                }

                var delegateDevice = _selectedDevice as IDelegateDevice;
                if (delegateDevice == null || delegateDevice.DelegatedDevice == null)
                {
                    return;
                }

                _workspace.Application.DeviceManager.Devices.Save(_workspace.Application.LocalData);

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OnRemoveDevice(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var device = SelectedDevice;
            if (device is IDelegateDevice)
            {
                // Only delegate devices are removed; the entry is looked up before the device is
                // removed, then both are removed and the list is saved.
                IDeviceEntry deviceEntry = _workspace.Application.DeviceManager.Devices.FindEntry(device);
                _workspace.Application.DeviceManager.Devices.Remove(device);
                _workspace.Application.DeviceManager.Devices.RemoveEntry(deviceEntry);

                _workspace.Application.DeviceManager.Devices.Save(_workspace.Application.LocalData);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when disposing explicitly.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. _selectButton and _doneButton carry OK and Cancel as DialogResult
        /// and are the AcceptButton and CancelButton, so Enter and Escape close the dialog after
        /// their Click handlers save the list.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDeviceDialog));
            _selectDeviceTitleLabel = new Label();
            _selectButton = new Button();
            _doneButton = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _configureAccessPointLink = new Button();
            _editSelectedDeviceLink = new LinkLabel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            _commandPanel = new Panel();
            _conentPanel = new Panel();
            _spinnerImageBox = new PictureBox();
            _containerPanel = new DoubleBufferedPanel();
            _noDevicesFoundLabel = new Label();
            _removeDeviceLinkLabel = new LinkLabel();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            _commandPanel.SuspendLayout();
            _conentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_spinnerImageBox).BeginInit();
            _containerPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _selectDeviceTitleLabel
            // 
            resources.ApplyResources(_selectDeviceTitleLabel, "_selectDeviceTitleLabel");
            _selectDeviceTitleLabel.Name = "_selectDeviceTitleLabel";
            // 
            // _selectButton
            // 
            resources.ApplyResources(_selectButton, "_selectButton");
            _selectButton.DialogResult = DialogResult.OK;
            _selectButton.Name = "_selectButton";
            _selectButton.UseVisualStyleBackColor = true;
            _selectButton.Click += OnOKButtonClicked;
            // 
            // _doneButton
            // 
            resources.ApplyResources(_doneButton, "_doneButton");
            _doneButton.DialogResult = DialogResult.Cancel;
            _doneButton.Name = "_doneButton";
            _doneButton.UseVisualStyleBackColor = true;
            _doneButton.Click += OnCancelButtonClicked;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(_doneButton);
            flowLayoutPanel1.Controls.Add(_selectButton);
            flowLayoutPanel1.Controls.Add(_configureAccessPointLink);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _configureAccessPointLink
            // 
            resources.ApplyResources(_configureAccessPointLink, "_configureAccessPointLink");
            _configureAccessPointLink.Name = "_configureAccessPointLink";
            _configureAccessPointLink.UseVisualStyleBackColor = true;
            _configureAccessPointLink.Click += OnConfigureAccessPointClick;
            // 
            // _editSelectedDeviceLink
            // 
            resources.ApplyResources(_editSelectedDeviceLink, "_editSelectedDeviceLink");
            _editSelectedDeviceLink.LinkBehavior = LinkBehavior.HoverUnderline;
            _editSelectedDeviceLink.LinkColor = Color.RoyalBlue;
            _editSelectedDeviceLink.Name = "_editSelectedDeviceLink";
            _editSelectedDeviceLink.TabStop = true;
            _editSelectedDeviceLink.LinkClicked += OnEditSelectedDeviceClick;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Controls.Add(_editSelectedDeviceLink);
            flowLayoutPanel2.Controls.Add(_removeDeviceLinkLabel);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _commandPanel
            // 
            _commandPanel.Controls.Add(flowLayoutPanel2);
            _commandPanel.Controls.Add(flowLayoutPanel1);
            resources.ApplyResources(_commandPanel, "_commandPanel");
            _commandPanel.Name = "_commandPanel";
            // 
            // _conentPanel
            // 
            _conentPanel.Controls.Add(_spinnerImageBox);
            _conentPanel.Controls.Add(_containerPanel);
            _conentPanel.Controls.Add(_selectDeviceTitleLabel);
            resources.ApplyResources(_conentPanel, "_conentPanel");
            _conentPanel.Name = "_conentPanel";
            _conentPanel.Paint += OnContentPanelPaint;
            // 
            // _spinnerImageBox
            // 
            resources.ApplyResources(_spinnerImageBox, "_spinnerImageBox");
            _spinnerImageBox.Name = "_spinnerImageBox";
            _spinnerImageBox.TabStop = false;
            // 
            // _containerPanel
            // 
            resources.ApplyResources(_containerPanel, "_containerPanel");
            _containerPanel.Controls.Add(_noDevicesFoundLabel);
            _containerPanel.Name = "_containerPanel";
            _containerPanel.Paint += OnContainerPanelPaint;
            _containerPanel.DoubleClick += OnContainerPanelDoubleClick;
            _containerPanel.MouseDown += OnContainerPanelMouseDown;
            _containerPanel.MouseMove += OnContainerPanelMouseMove;
            // 
            // _noDevicesFoundLabel
            // 
            resources.ApplyResources(_noDevicesFoundLabel, "_noDevicesFoundLabel");
            _noDevicesFoundLabel.ForeColor = Color.Gray;
            _noDevicesFoundLabel.Name = "_noDevicesFoundLabel";
            // 
            // _removeDeviceLinkLabel
            // 
            resources.ApplyResources(_removeDeviceLinkLabel, "_removeDeviceLinkLabel");
            _removeDeviceLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            _removeDeviceLinkLabel.LinkColor = Color.RoyalBlue;
            _removeDeviceLinkLabel.Name = "_removeDeviceLinkLabel";
            _removeDeviceLinkLabel.TabStop = true;
            _removeDeviceLinkLabel.LinkClicked += OnRemoveDevice;
            // 
            // SelectDeviceDialog
            // 
            AcceptButton = _selectButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = _doneButton;
            Controls.Add(_conentPanel);
            Controls.Add(_commandPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectDeviceDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            _commandPanel.ResumeLayout(false);
            _conentPanel.ResumeLayout(false);
            _conentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_spinnerImageBox).EndInit();
            _containerPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
