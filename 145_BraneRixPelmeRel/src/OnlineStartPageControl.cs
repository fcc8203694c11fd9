using System;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Properties;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Controls.DeviceManager;
using Application = System.Windows.Forms.Application;
using Strings = BraneRix.PelmeRel.Resources.Strings;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Start page that lists recording rooms and starts an online recording for the chosen room.
    /// Rooms are listed from the workspace and refilled on RoomsChanged.
    /// </summary>
    public class OnlineStartPageControl : UserControl, IWorkspaceProvider
    {
        private IWorkspace _workspace;
        private bool _loaded;
        private readonly SingleRoomControl _singleRoomControl;
        private readonly OnlineRoomsEmptyControl _onlineRoomsEmptyControl;
        private readonly string _onlineRecordingText;
        private bool _emptyControlOn;
        private const int ROOMS_LISTVIEW_IMAGE_HEIGHT = 70;
        private const int ROOMS_LISTVIEW_IMAGE_WIDTH = 80;
        private Guid _selectedRoomId;
        private IContainer components; 
        private Panel _onlineRecordingOuterPanel;
        private RoundedCornerControl _onlineRecordingInnerControl;
        private ListViewX _roomsListView;
        private ColumnHeader nameColumn;
        private TableLayoutPanel _onlineRecordingButtonsTlp;
        private Button _startOnlineRecordingButton;
        private Label _onlineRecordingLabel;
        private Label _medicalRecordLabel;
        private Label _connectionWarningLabel;

        public OnlineStartPageControl()
        {
            InitializeComponent();
            _singleRoomControl = new SingleRoomControl() { BackColor = System.Drawing.Color.Transparent };
            // Double-clicking the single-room view starts a recording, just like the button and a
            // list double-click.
            _singleRoomControl.DoubleClick += StartOnlineRecordingButtonClick;
            _onlineRoomsEmptyControl = new OnlineRoomsEmptyControl();
            _emptyControlOn = false;
            // Keeps the designer text so it can be restored after the empty placeholder blanks the
            // label.
            _onlineRecordingText = _onlineRecordingLabel.Text;
            // No workspace is set yet, so this is always empty here. It is refreshed once rooms
            // are populated.
            _medicalRecordLabel.Text = MedicalRecordText;
            var imageList = new ImageList
            {
                ImageSize = new System.Drawing.Size(ROOMS_LISTVIEW_IMAGE_WIDTH, ROOMS_LISTVIEW_IMAGE_HEIGHT),
            };
            imageList.Images.Add(Properties.Resources.RoomIconSmall);
            imageList.ColorDepth = ColorDepth.Depth24Bit;
            _roomsListView.LargeImageList = imageList;
            // The label's position depends on its measured text width, so it is recomputed when
            // the panel moves or the text changes.
            _onlineRecordingOuterPanel.LocationChanged += SetWarningLabelLocation;
            _connectionWarningLabel.TextChanged += SetWarningLabelLocation;

            // Painting stays suspended for the whole child tree until the first idle after load.
            // This avoids drawing half-laid-out controls.
            SuspendControlDrawing(this);
        }

        private string MedicalRecordText
        {
            get
            {
                // Any missing link in the chain, or an empty ID, yields an empty string instead of
                // throwing.
                if (!string.IsNullOrEmpty(_workspace?.Application?.OnlineRecordingAdapter?.SubjectInfo?.ID))
                {
                    return _workspace.Application.OnlineRecordingAdapter.SubjectInfo.ID;
                }
                return string.Empty;
            }
        }

        public string SheetName
        {
            get { return "Online Start Page"; }
        }

        public void SetWorkspace(IWorkspace workspace)
        {
            // Assigning the same workspace again is a no-op, so RoomsChanged is never subscribed
            // twice.
            if (_workspace != workspace)
            {
                if (_workspace != null)
                {
                    _workspace.RoomsChanged -= WorkspaceOnRoomsChanged;
                    if (_workspace.Application?.OnlineRecordingAdapter != null)
                    {
                        _workspace.Application.OnlineRecordingAdapter.ConfigurationInfoChanged -= ConfigInfoChanged;
                    }
                }

                _workspace = workspace;

                if (_workspace != null)
                {
                    _workspace.RoomsChanged += WorkspaceOnRoomsChanged;
                    if (_workspace.Application?.OnlineRecordingAdapter != null)
                    {
                        _workspace.Application.OnlineRecordingAdapter.ConfigurationInfoChanged += ConfigInfoChanged;
                    }

                    PopulateRooms();
                }
            }
        }

        private void SetWarningLabelLocation(object sender, EventArgs e)
        {
            var warningLabelSize = TextRenderer.MeasureText(_connectionWarningLabel.Text, _connectionWarningLabel.Font);
            // Centred under the panel and 30 px below its bottom. Example: panel width 400 and
            // text width 300 give X = 200 - 150 = 50.
            var warningLabelLocation = new System.Drawing.Point(_onlineRecordingOuterPanel.Width / 2 - warningLabelSize.Width / 2, _onlineRecordingOuterPanel.Location.Y + _onlineRecordingOuterPanel.Height + 30);

            // Text wider than the panel would give a negative X, so it is aligned to the panel's
            // left edge instead.
            if (warningLabelSize.Width > _onlineRecordingOuterPanel.Width)
            {
                warningLabelLocation.X = _onlineRecordingOuterPanel.Location.X;
            }

            // Location changes can arrive off the UI thread, so the update is marshalled.
            if (InvokeRequired)
            {
                _connectionWarningLabel.Invoke((Action)(() =>
                {
                    _connectionWarningLabel.Location = warningLabelLocation;
                }));
            }
            else
            {
                _connectionWarningLabel.Location = warningLabelLocation;
            }
        }

        /// <summary>
        /// May be raised off the UI thread, which is why every Update method marshals. The
        /// workspace gets the result of Clone, or null when the adapter has no subject info.
        /// </summary>
        private void ConfigInfoChanged(object sender, ConfigurationData a)
        {
            UpdateControls();
            _workspace.SubjectInfo = _workspace.Application.OnlineRecordingAdapter.SubjectInfo?.Clone();
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { SetWorkspace(value); }
        }

        /// <summary>
        /// Disables the button first. The final UpdateStartOnlineRecordingButton call then sets it
        /// from configuration availability, overriding the values set below. Zero rooms returns
        /// early and skips both updates.
        /// </summary>
        private void PopulateRooms()
        {
            _roomsListView.Items.Clear();
            _startOnlineRecordingButton.Enabled = false;

            try
            {
                // Sorted by name so the list order does not depend on the source order.
                var rooms = _workspace.Application.RoomAndDeviceManager.GetRooms(false).OrderBy(room => room.Name).ToList();
                if (rooms.Count == 0)
                {
                    ShowOnlineRoomsEmptyControl();
                    return;
                }

                // Swaps back only if the placeholder was shown, because the swap re-adds the inner
                // control.
                if (_emptyControlOn)
                {
                    RemoveOnlineRoomsEmptyControl();
                }

                if (rooms.Count == 1)
                {
                    // A single room is preselected and shown without a list, so the user can start
                    // straight away.
                    var room = rooms.First();
                    _singleRoomControl.RoomName = room.Name;
                    _selectedRoomId = room.Id;
                    _startOnlineRecordingButton.Enabled = true;
                    _onlineRecordingInnerControl.Controls.Add(_singleRoomControl);
                    _roomsListView.Visible = false;
                }
                else if (rooms.Count > 1)
                {
                    // Drops the single-room view a previous population may have added.
                    _onlineRecordingInnerControl.Controls.Remove(_singleRoomControl);
                    foreach (var room in rooms)
                    {
                        var item = new ListViewItem(room.Name)
                        {
                            Tag = room.Id,
                            ImageIndex = 0
                        };
                        _roomsListView.Items.Add(item);
                    }

                    _roomsListView.Visible = true;
                }
            }
            catch
            {
                // Any failure while reading rooms is shown as the empty state.
                ShowOnlineRoomsEmptyControl();
            }

            UpdateMedicalRecordLabel();
            UpdateStartOnlineRecordingButton();
        }

        private void UpdateControls()
        {
            UpdateMedicalRecordLabel();
            UpdateStartOnlineRecordingButton();
            UpdateConnectionWarningLabel();
        }

        private void UpdateMedicalRecordLabel()
        {
            if (_medicalRecordLabel.InvokeRequired)
            {
                _medicalRecordLabel.Invoke((Action)(() =>
                {
                    _medicalRecordLabel.Text = MedicalRecordText;
                }));
            }
            else
            {
                _medicalRecordLabel.Text = MedicalRecordText;
            }
        }

        private void UpdateStartOnlineRecordingButton()
        {
            var enabled = _workspace?.Application?.OnlineRecordingAdapter?.ConfigData != null;

            if (_startOnlineRecordingButton.InvokeRequired)
            {
                _startOnlineRecordingButton.Invoke((Action)(() =>
                {
                    _startOnlineRecordingButton.Enabled = enabled;
                }));
            }
            else
            {
                _startOnlineRecordingButton.Enabled = enabled;
            }
        }

        private void UpdateConnectionWarningLabel()
        {
            var configurationAvailable = _workspace?.Application?.OnlineRecordingAdapter?.ConfigData != null;

            if (_connectionWarningLabel.InvokeRequired)
            {
                _connectionWarningLabel.Invoke((Action)(() =>
                {
                    _connectionWarningLabel.Text = configurationAvailable ? string.Empty : Strings.FailedToGetConfigurationInfoText;
                }));
            }
            else
            {
                _connectionWarningLabel.Text = configurationAvailable ? string.Empty : Strings.FailedToGetConfigurationInfoText;
            }
        }

        private void WorkspaceOnRoomsChanged(object sender, EventArgs eventArgs)
        {
            PopulateRooms();
        }

        private void ShowOnlineRoomsEmptyControl()
        {
            // The inner control is hidden, not removed. RemoveOnlineRoomsEmptyControl re-adds it.
            SetOnlineRecordingInnerControls(false);
            _onlineRecordingOuterPanel.Controls.Add(_onlineRoomsEmptyControl);
            _onlineRoomsEmptyControl.BringToFront();
            _emptyControlOn = true;
        }

        private void RemoveOnlineRoomsEmptyControl()
        {
            RemoveControlIfExists(_onlineRoomsEmptyControl);
            _onlineRecordingOuterPanel.Controls.Add(_onlineRecordingInnerControl);
            SetOnlineRecordingInnerControls(true);
            _emptyControlOn = false;
        }

        private void SetOnlineRecordingInnerControls(bool value)
        {
            _onlineRecordingInnerControl.Visible = value;
            _onlineRecordingInnerControl.ShowBorder = value;
            _onlineRecordingButtonsTlp.Visible = value;
            _startOnlineRecordingButton.Visible = value;
            // Texts are blanked while the placeholder covers the panel, and restored from the
            // stored text and current subject ID.
            _medicalRecordLabel.Text = value ? MedicalRecordText : string.Empty;
            _onlineRecordingLabel.Text = value ? _onlineRecordingText : string.Empty;
        }

        private void RemoveControlIfExists(Control control)
        {
            if (_onlineRecordingOuterPanel.Controls.Contains(control))
            {
                _onlineRecordingOuterPanel.Controls.Remove(control);
            }
        }

        /// <summary>
        /// Shared by the button, a list double-click and a single-room double-click. It does
        /// nothing without a selected room, subject info and an IDeviceUIHandler service.
        /// </summary>
        private async void StartOnlineRecordingButtonClick(object sender, EventArgs e)
        {
            if (_selectedRoomId != Guid.Empty && _workspace?.Application?.OnlineRecordingAdapter?.SubjectInfo != null)
            {
                var deviceUIHandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                if (deviceUIHandler != null)
                {
                    if (_workspace.Application?.OnlineRecordingAdapter != null)
                    {
                        await deviceUIHandler.ShowStartOnlineRecordingDialogAsync(_workspace, _selectedRoomId, 
                            _workspace.Application.OnlineRecordingAdapter);
                    }
                }
            }
        }

        private void RoomsListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so the count is 0 or 1. A cleared selection resets the room Id
            // to Guid.Empty.
            if (_roomsListView.SelectedItems.Count == 1)
            {
                _startOnlineRecordingButton.Enabled = true;
                _selectedRoomId = (Guid)_roomsListView.SelectedItems[0].Tag;
            }
            else
            {
                _startOnlineRecordingButton.Enabled = false;
                _selectedRoomId = System.Guid.Empty;
            }
        }

        private void SuspendControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.SuspendControlPainting(control);

            foreach (Control c in control.Controls)
            {
                SuspendControlDrawing(c);
            }
        }

        private void ResumeControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.ResumeControlPainting(control);

            foreach (Control c in control.Controls)
            {
                ResumeControlDrawing(c);
            }
        }

        private void RemoveAllSuspendDrawingReference(Control control)
        {
            BraneRix.UI.Forms.UI.RemoveAllSuspendDrawingReference(control);

            foreach (Control c in control.Controls)
            {
                RemoveAllSuspendDrawingReference(c);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Application.Idle += OnApplicationIdle;
        }

        /// <summary>
        /// One-shot handler: it unsubscribes at once, so only the first idle after load resumes
        /// painting.
        /// </summary>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            Application.Idle -= OnApplicationIdle;

            // The control can be disposed before the first idle arrives.
            if (IsDisposed)
            {
                return;
            }

            // Guards against resuming twice if OnLoad runs again and re-subscribes.
            if (!_loaded)
            {
                _loaded = true;
                PerformLayout();
                ResumeControlDrawing(this);
                Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(OnlineStartPageControl));
            _onlineRecordingOuterPanel = new Panel();
            _medicalRecordLabel = new Label();
            _onlineRecordingLabel = new Label();
            _onlineRecordingInnerControl = new RoundedCornerControl();
            _roomsListView = new ListViewX();
            nameColumn = new ColumnHeader();
            _onlineRecordingButtonsTlp = new TableLayoutPanel();
            _startOnlineRecordingButton = new Button();
            _connectionWarningLabel = new Label();
            _onlineRecordingOuterPanel.SuspendLayout();
            _onlineRecordingInnerControl.SuspendLayout();
            _onlineRecordingButtonsTlp.SuspendLayout();
            SuspendLayout();
            // 
            // _onlineRecordingOuterPanel
            // 
            resources.ApplyResources(_onlineRecordingOuterPanel, "_onlineRecordingOuterPanel");
            _onlineRecordingOuterPanel.Controls.Add(_medicalRecordLabel);
            _onlineRecordingOuterPanel.Controls.Add(_onlineRecordingLabel);
            _onlineRecordingOuterPanel.Controls.Add(_onlineRecordingInnerControl);
            _onlineRecordingOuterPanel.Name = "_onlineRecordingOuterPanel";
            // 
            // _medicalRecordLabel
            // 
            resources.ApplyResources(_medicalRecordLabel, "_medicalRecordLabel");
            _medicalRecordLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _medicalRecordLabel.Name = "_medicalRecordLabel";
            // 
            // _onlineRecordingLabel
            // 
            resources.ApplyResources(_onlineRecordingLabel, "_onlineRecordingLabel");
            _onlineRecordingLabel.ForeColor = System.Drawing.Color.DarkGray;
            _onlineRecordingLabel.Name = "_onlineRecordingLabel";
            // 
            // _onlineRecordingInnerControl
            // 
            resources.ApplyResources(_onlineRecordingInnerControl, "_onlineRecordingInnerControl");
            _onlineRecordingInnerControl.BorderColor = System.Drawing.Color.DarkGray;
            _onlineRecordingInnerControl.BorderThickness = 2;
            _onlineRecordingInnerControl.Controls.Add(_roomsListView);
            _onlineRecordingInnerControl.Controls.Add(_onlineRecordingButtonsTlp);
            _onlineRecordingInnerControl.CornerRadius = 10;
            _onlineRecordingInnerControl.FillColor = System.Drawing.Color.LightGray;
            _onlineRecordingInnerControl.FillRectangle = false;
            _onlineRecordingInnerControl.Name = "_onlineRecordingInnerControl";
            _onlineRecordingInnerControl.Selected = false;
            _onlineRecordingInnerControl.SelectionBorderThickness = 3;
            _onlineRecordingInnerControl.SelectionColor = System.Drawing.Color.DeepSkyBlue;
            _onlineRecordingInnerControl.ShowBorder = true;
            // 
            // _roomsListView
            // 
            resources.ApplyResources(_roomsListView, "_roomsListView");
            _roomsListView.AutoSizeLastColumn = false;
            _roomsListView.BorderStyle = BorderStyle.None;
            _roomsListView.Columns.AddRange(new[] {
            nameColumn});
            _roomsListView.HideSelection = false;
            _roomsListView.MultiSelect = false;
            _roomsListView.Name = "_roomsListView";
            _roomsListView.OwnerDraw = true;
            _roomsListView.UseCompatibleStateImageBehavior = false;
            _roomsListView.SelectedIndexChanged += RoomsListViewSelectedIndexChanged;
            _roomsListView.DoubleClick += StartOnlineRecordingButtonClick;
            // 
            // nameColumn
            // 
            resources.ApplyResources(nameColumn, "nameColumn");
            // 
            // _onlineRecordingButtonsTlp
            // 
            resources.ApplyResources(_onlineRecordingButtonsTlp, "_onlineRecordingButtonsTlp");
            _onlineRecordingButtonsTlp.BackColor = System.Drawing.Color.Transparent;
            _onlineRecordingButtonsTlp.Controls.Add(_startOnlineRecordingButton, 0, 0);
            _onlineRecordingButtonsTlp.Name = "_onlineRecordingButtonsTlp";
            // 
            // _startOnlineRecordingButton
            // 
            resources.ApplyResources(_startOnlineRecordingButton, "_startOnlineRecordingButton");
            _startOnlineRecordingButton.Name = "_startOnlineRecordingButton";
            _startOnlineRecordingButton.UseVisualStyleBackColor = true;
            _startOnlineRecordingButton.Click += StartOnlineRecordingButtonClick;
            // 
            // _connectionWarningLabel
            // 
            resources.ApplyResources(_connectionWarningLabel, "_connectionWarningLabel");
            _connectionWarningLabel.BackColor = System.Drawing.Color.Transparent;
            _connectionWarningLabel.Name = "_connectionWarningLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(_connectionWarningLabel);
            Controls.Add(_onlineRecordingOuterPanel);
            Name = "OnlineStartPageControl";
            _onlineRecordingOuterPanel.ResumeLayout(false);
            _onlineRecordingOuterPanel.PerformLayout();
            _onlineRecordingInnerControl.ResumeLayout(false);
            _onlineRecordingButtonsTlp.ResumeLayout(false);
            _onlineRecordingButtonsTlp.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
