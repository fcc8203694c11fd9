/*
 * Adds a Devices drop-down to the host's main menu, placed right after the Reports menu, and sends
 * each of its four items to the IDeviceUIHandler service that the workspace provides.
 * CreateMenuItems builds and attaches the menu. Dispose only acts if that menu was built, and it
 * removes and disposes the menu only while it is still attached to an owning strip. Each click
 * handler looks up the handler service when it is clicked, so a click does nothing if the
 * workspace offers no such service at that moment.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices
{
    internal class DevicesWorkspaceEntry : IDisposable
    {
        /// <summary>
        /// These stay null until CreateMenuItems runs with a non-null menu service; Dispose treats
        /// a null _deviceMenu as meaning no menu was ever built.
        /// </summary>
        private ToolStripMenuItem _deviceMenu;
        private ToolStripMenuItem _manageRecordingTemplates;
        private ToolStripMenuItem _manageSensors;
        private ToolStripMenuItem _roomsManager;
        private ToolStripMenuItem _recordingTypes;
        private readonly IWorkspace _workspace;

        public DevicesWorkspaceEntry(IWorkspace workspace)
        {
            _workspace = workspace;
        }

        /// <summary>
        /// A null menu service adds nothing and leaves every menu field null. Each item's Enabled
        /// state is set once here from the current cloud mode; nothing in this class updates it
        /// afterwards.
        /// </summary>
        public void CreateMenuItems(IMenuService menuService)
        { 
            if (menuService != null)
            {
                // IndexOf gives -1 when ReportsMenu is not among the main menu items, and the
                // insert below then lands at index 0, the start of the strip.
                int reportsIndex = menuService.MainMenu.Items.IndexOf(menuService.ReportsMenu);
                _deviceMenu = new ToolStripMenuItem(Strings.Devices);
                menuService.MainMenu.Items.Insert(reportsIndex+1, _deviceMenu);
                _deviceMenu.Paint += OnPaint;

                _roomsManager = new ToolStripMenuItem(Strings.OnlineRooms);
                _roomsManager.Click += ShowRoomsManager;
                // Enable rules by cloud mode: rooms in Online or Offline, sensors only in Offline,
                // device profiles and recording types in Local or Offline.
                _roomsManager.Enabled = Constants.Settings.CloudMode == Mode.CloudMode.Online || Constants.Settings.CloudMode == Mode.CloudMode.Offline;
                _deviceMenu.DropDownItems.Add(_roomsManager);

                _manageSensors = new ToolStripMenuItem(Strings.Sensors + "...");
                _manageSensors.Click += ManageSensorsClick;
                _manageSensors.Enabled = Constants.Settings.CloudMode == Mode.CloudMode.Offline;
                _deviceMenu.DropDownItems.Add(_manageSensors);

                _manageRecordingTemplates = new ToolStripMenuItem(Strings.ManageDeviceProfiles);
                _manageRecordingTemplates.Click += ManageRecordingTemplatesClick;
                _manageRecordingTemplates.Enabled = Constants.Settings.CloudMode == Mode.CloudMode.Local || Constants.Settings.CloudMode == Mode.CloudMode.Offline;
                _deviceMenu.DropDownItems.Add(_manageRecordingTemplates);

                _recordingTypes = new ToolStripMenuItem(Strings.RecordingTypes + "...");
                _recordingTypes.Click += ShowRecordingTypes;
                _recordingTypes.Enabled = Constants.Settings.CloudMode == Mode.CloudMode.Local || Constants.Settings.CloudMode == Mode.CloudMode.Offline;
                _deviceMenu.DropDownItems.Add(_recordingTypes);
            }
        }

        public void Dispose()
        {
            if(_deviceMenu != null)
            {
                _manageRecordingTemplates.Click -= ManageRecordingTemplatesClick;
                _manageSensors.Click -= ManageSensorsClick;
                _deviceMenu.Paint -= OnPaint;

                // A menu already detached from its owner is neither removed nor disposed here.
                if(_deviceMenu.Owner != null)
                {
                    _deviceMenu.Owner.Items.Remove(_deviceMenu);
                    _deviceMenu.Dispose();
                }
            }
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Sets Visible back to true on every paint, so the menu shows again even if something
            // else hid it.
            _deviceMenu.Visible = true;
        }

        private IDeviceUIHandler GetDeviceUiHandler()
        {
            // The as cast gives null when the service is missing or has another type; the click
            // handlers then skip the call through ?.
            return _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
        }
        /// <summary>
        /// Like the three handlers after it, this returns at once without a workspace and does
        /// nothing when no IDeviceUIHandler is available.
        /// </summary>
        private void ManageSensorsClick(object sender, EventArgs e)
        {
            if (_workspace == null)
            {
                return;
            }
            
            IDeviceUIHandler uiHandler = GetDeviceUiHandler();
            uiHandler?.ManageSensors(_workspace);
        }

        private void ManageRecordingTemplatesClick(object sender, EventArgs e)
        {
            if (_workspace == null)
            {
                return;
            }

            IDeviceUIHandler uiHandler = GetDeviceUiHandler();
            uiHandler?.ManageRecordingTemplates(_workspace);
        }

        private void ShowRoomsManager(object sender, EventArgs e)
        {
            if (_workspace == null)
            {
                return;
            }

            IDeviceUIHandler uiHandler = GetDeviceUiHandler();
            uiHandler?.ShowRoomManagerDialog(_workspace);
        }

        private void ShowRecordingTypes(object sender, EventArgs e)
        {
            if (_workspace == null)
            {
                return;
            }

            IDeviceUIHandler uiHandler = GetDeviceUiHandler();
            uiHandler?.ShowRecordingTypesDialog(_workspace);
        }
    }
}
