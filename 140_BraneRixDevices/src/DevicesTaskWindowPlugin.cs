/*
 * Plugs a devices task window and per-workspace device menus into the host application. The task
 * window control is built on request for a given workspace. Register keeps at most one entry per
 * workspace, and its first call creates one UI handler that is shared by every workspace and
 * handed to the device UI plugins. Unregister disposes the matching entry and removes it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Devices.Properties;
using BraneRix.Devices.Resources;
using BraneRix.DataEngine;

namespace BraneRix.Devices
{
	public class DevicesTaskWindowPlugin : TaskWindowPlugin, IWorkspaceAddin
    {
        private List<DevicesWorkspaceEntry> _entries = new List<DevicesWorkspaceEntry>();

		private IDeviceUIHandler _uiHandler;//for the shell to call back for device events.

        public override Control CreateControl(IWorkspace workspace)
        {
            return new DevicesTaskWindow(workspace);
        }

        public override bool Default
        {
            get { return true; }
        }

        public override string ID
        {
            get { return "BraneRix.DevicesTaskWindow"; }
        }

        public override string Name
        {
            get { return Strings.Devices; }
        }

        public override Image Image
        {
			get { return Properties.Resources.USB_Drive_or_Device_16_n_p; }
        }

        #region IWorkspaceAddin Members	
		public void Register(IWorkspace workspace, IMenuService menuService)
        {
            // The handler is created and passed to the device UI plugins only on the first
            // Register, using that workspace's plugin list; later workspaces reuse the same
            // instance.
            if (_uiHandler == null)
            {
                _uiHandler = new DeviceUIHandler();
                RegisterDeviceUIHandler(workspace);
            }

            // A workspace that is already registered returns here, so its service and menu items
            // are not added twice.
            if (EntryExists(workspace))
            {
                return;
            }

			// Every workspace gets the same handler instance as its IDeviceUIHandler service.
			workspace.AddService(typeof(IDeviceUIHandler), _uiHandler);

			DevicesWorkspaceEntry entry = new DevicesWorkspaceEntry(workspace);
			_entries.Add(entry);
			entry.CreateMenuItems(menuService);
			
		}

		public void Unregister(IWorkspace workspace)
		{
			// For a workspace that was never registered, Find returns null and nothing is done.
			DevicesWorkspaceEntry entry = _entries.Find(
				delegate(DevicesWorkspaceEntry e) { return (e.Workspace == workspace); }
				);
			if (entry != null)
			{
				// The entry is disposed before removal, so its resources are released while it is
				// still tracked.
				entry.Dispose();
				_entries.Remove(entry);
			}
		}

        private void RegisterDeviceUIHandler(IWorkspace workspace)
        {
            IPlugin[] plugins = workspace.Application.Plugins.FindByType(PluginType.DeviceUI);
            foreach (IDeviceUIPlugin plugin in plugins)
            {
                plugin.RegisterUIHandlers(_uiHandler);
            }
        }

		private bool EntryExists(IWorkspace workspace)
		{
			return (_entries.Find(delegate(DevicesWorkspaceEntry w) { return w.Workspace == workspace; }) != null);
		}

        #endregion
    }
}
