/*
 * Lets the user pick which remote device an access point should stand in for: by typing a 9-digit
 * serial number, by typing a Bluetooth address, or by choosing from devices found in a live scan
 * through the access point. On load it connects a device locator to the host IP of the delegate
 * device. Locator updates, which may arrive on another thread, are moved to the UI thread and
 * merged into the list by address. Closing with OK checks the active choice and keeps the form
 * open on error, and every accepted close disconnects the locator. Callers read the choice with
 * GetSelectedEntry after ShowDialog returns OK.
 */
using System;
using System.Net;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.AlsaVia.Common
{
    public partial class LorvitorBlueGigaAccessPointManagementDialog : Form
    {
        private IWorkspace _workspace;
        private IDevice _device;
        /// <summary>
        /// Stays null unless the device is an IDelegateDevice; Load treats null as fatal and
        /// cancels the dialog.
        /// </summary>
        private IPAddress _ipAddress;
        /// <summary>
        /// Created in Load only after an address is known, so it is still null when Load bails out
        /// early; FormClosing checks for that.
        /// </summary>
        private LorvitorBluetoothDeviceLocator _deviceLocator;

        public LorvitorBlueGigaAccessPointManagementDialog(IWorkspace workspace, IDevice device)
        {
            InitializeComponent();

            _workspace = workspace;
            _device = device;

            if (device is IDelegateDevice)
                _ipAddress = ((IDelegateDevice)device).HostIPAddress;
        }

        /// <summary>
        /// Builds the result from whichever radio button is checked, or returns null when none is.
        /// It does not check the input again, so it relies on FormClosing having accepted it before
        /// the OK close.
        /// </summary>
        public BluetoothDeviceInfo GetSelectedEntry()
        {
            if (_serialNumberRadioButton.Checked)
                return new BluetoothDeviceInfo() { SerialNumber = _serialNumberTextBox.Text };
            else if (_bdaRadioButton.Checked)
                return new BluetoothDeviceInfo() { BDA = BluetoothAddress.Parse(_bdaTextBox.Text) };
            else if (_searchForRadioButton.Checked)
            {
                // In search mode the row's Tag object itself is returned and changed, not a new
                // object; FormClosing has already made sure a row is selected and has a friendly
                // name.
                var info = _bdaListView.SelectedItems[0].Tag as BluetoothDeviceInfo;

                if (!string.IsNullOrEmpty(info.FriendlyName))
                {
                    // The serial is the text after the last underscore. For example, a friendly
                    // name of X_123456789 gives index 1 and serial 123456789. A name with no
                    // underscore, or with one only at position 0, leaves SerialNumber as it was.
                    int index = info.FriendlyName.LastIndexOf("_");
                    if (index > 0)
                        info.SerialNumber = info.FriendlyName.Substring(index + 1);
                }

                return info;
            }

            return null;
        }

        private void LorvitorBlueGigaAccessPointManagementDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult during Load closes the modal dialog as soon as it is shown,
                // and returning here leaves _deviceLocator null.
                if (_ipAddress == null)
                {
                    MessageBox.Show(this, "No access point address is available for this device.",
                        "Access Point Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DialogResult = DialogResult.Cancel;
                    return;
                }
                _deviceLocator = new LorvitorBluetoothDeviceLocator(_ipAddress.ToString(), 10101);
                // The handler is attached before Connect, so updates raised once the connection is
                // up reach the list.
                _deviceLocator.DeviceUpdate += new EventHandler<LorvitorBluetoothDeviceLocator.LorvitorBluetoothDeviceUpdateEventArgs>(_deviceLocator_DeviceUpdate);

                _deviceLocator.Connect("root", "<password>");

                // Obtain the access point IP address - if we can
                var access = _device as IDelegateDevice;
                // The cast succeeds whenever this line runs, since _ipAddress can only be non-null
                // for an IDelegateDevice; the title then shows the host IP.
                if (access != null)
                    Text = string.Format(Strings.ManageBlueGigaAccessPoint, access.HostIPAddress);
            }
            catch (System.Net.Sockets.SocketException err)
            {
                // Only socket errors are caught and turned into a cancelled dialog; any other
                // exception from the locator leaves Load.
                MessageBox.Show(this, "Failed to connect with access point. Reason:\r\n" + err.Message,
                    "Access Point Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.Cancel;
            }
        }

        private void _deviceLocator_DeviceUpdate(object sender, LorvitorBluetoothDeviceLocator.LorvitorBluetoothDeviceUpdateEventArgs e)
        {
            // The event may be raised off the UI thread; UpdateBTEntry handles the switch.
            UpdateBTEntry(e.DeviceInfo);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ScanForDevices();
            return;
        }

        private void ScanForDevices()
        {
            // The timer ticks every 1000 ms and shows the spinner and label while the locator
            // reports busy, so they appear within about a second of a scan starting.
            _progressTimer.Start();

            // Clearing first means each scan starts from an empty list, and any selection from an
            // earlier scan is lost.
            _bdaListView.Items.Clear();
            _deviceLocator.Inquiry( true );
        }

        private void UpdateFriendlyName(BluetoothAddress bda, string name)
        {
            foreach (ListViewItem item in _bdaListView.Items)
            {
                if (item.Tag is BluetoothDeviceInfo &&
                    ((BluetoothDeviceInfo)item.Tag).BDA.Equals(bda))
                {
                    ((BluetoothDeviceInfo)item.Tag).FriendlyName = name;
                    item.Text = name;
                    break;
                }
            }
        }

        private void UpdateBTEntry(BluetoothDeviceInfo entry)
        {
            // When called from a locator thread, it queues itself onto the UI thread with
            // BeginInvoke and returns without waiting; the queued call runs with InvokeRequired
            // false.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<BluetoothDeviceInfo>(UpdateBTEntry), new object[] { entry });
                return;
            }

            // Find item with this BDA
            ListViewItem item = FindItem(entry);
            // Rows are keyed by Bluetooth address, so a repeated report for the same device
            // updates its row instead of adding a duplicate.
            if (item == null)
            {
                AddEntry(entry);
            }
            else
            {
                UpdateEntry(entry, item);
            }
        }

        private void UpdateEntry(BluetoothDeviceInfo entry, ListViewItem item)
        {
            // Update list view item somehow
            _bdaListView.BeginUpdate();
            // Sub-item 0 is the row's own text. The indexes follow the designer's column order:
            // type, name, serial number, address.
            item.SubItems[0].Text = entry.Type;
            item.SubItems[1].Text = entry.Name;
            item.SubItems[2].Text = entry.SerialNumber;
            item.SubItems[3].Text = entry.BDA.ToString();
            // The Tag is replaced by the latest report, so GetSelectedEntry and FormClosing see
            // the newest friendly name.
            item.Tag = entry;
            _bdaListView.EndUpdate();
        }

        private void AddEntry(BluetoothDeviceInfo entry)
        {
            // Otherwise add new entry
            var item = new ListViewItem();
            item.Text = entry.Type;
            item.SubItems.Add(entry.Name);
            item.SubItems.Add(entry.SerialNumber);
            item.SubItems.Add(entry.BDA.ToString());
            // The Tag carries the device info that FindItem, FormClosing and GetSelectedEntry read
            // back.
            item.Tag = entry;

            _bdaListView.BeginUpdate();
            _bdaListView.Items.Add(item);
            _bdaListView.EndUpdate();
        }

        private ListViewItem FindItem(BluetoothDeviceInfo entry)
        {
            // Scans the rows in order and returns the first one whose tagged address equals the
            // entry's, or null when none matches or the list is empty.
            foreach (ListViewItem item in _bdaListView.Items)
            {
                if (item.Tag is BluetoothDeviceInfo &&
                    ((BluetoothDeviceInfo)item.Tag).BDA.Equals(entry.BDA))
                {
                    return item;
                }
            }
            return null;
        }

        private void _serialNumberRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Only this handler stops the progress timer, so choosing serial entry leaves the
            // spinner and label as the last tick set them.
            _progressTimer.Stop();

            if (_serialNumberRadioButton.Checked)
            {
                // The three radio buttons sit in separate FlowLayoutPanels, and WinForms only
                // unchecks radio buttons that share a parent. Each handler therefore clears the
                // others by hand, and each cleared button fires its own handler, which disables
                // its input.
                _bdaRadioButton.Checked = false;
                _searchForRadioButton.Checked = false;
            }
            _serialNumberTextBox.Enabled = _serialNumberRadioButton.Checked;
            _errorProvider.Clear();
        }

        private void _bdaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_bdaRadioButton.Checked)
            {
                _serialNumberRadioButton.Checked = false;
                _searchForRadioButton.Checked = false;
            }

            _bdaTextBox.Enabled = _bdaRadioButton.Checked;
            _errorProvider.Clear();
        }

        private void _searchForRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_searchForRadioButton.Checked)
            {
                _serialNumberRadioButton.Checked = false;
                _bdaRadioButton.Checked = false;
                // Every switch into search mode starts a fresh scan and clears the list.
                ScanForDevices();
            }
            // While another mode is active the list keeps its rows but cannot be used for
            // selection.
            _bdaListView.Enabled = _searchForRadioButton.Checked;
            _errorProvider.Clear();
        }

        private void LorvitorBlueGigaAccessPointManagementDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Checks run only for an OK close; any other close goes straight to cleanup.
            if (DialogResult == DialogResult.OK)
            {
                // Validate user input
                if (_serialNumberRadioButton.Checked)
                {
                    // Ensure a 9 digit serial number is entered
                    if (_serialNumberTextBox.Text.Length != 9)
                    {
                        e.Cancel = true;
                        _errorProvider.SetError(_serialNumberTextBox,
                            Strings.InvalidSerialNumber);
                    }
                }
                else if (_bdaRadioButton.Checked)
                {
                    // Try and parse BDA
                    var bda = BluetoothAddress.Parse(_bdaTextBox.Text);
                    // A null parse result keeps the form open with the error icon on the address
                    // box.
                    if (bda == null)
                    {
                        e.Cancel = true;
                        _errorProvider.SetError(_bdaTextBox,
                            Strings.InvalidBluetoothAddress);
                    }
                }
                else if (_searchForRadioButton.Checked)
                {
                    // See if an item is selected - need a simple comparison
                    if (_bdaListView.SelectedItems.Count == 0 ||
                        !(_bdaListView.SelectedItems[0].Tag is BluetoothDeviceInfo))
                    {
                        e.Cancel = true;
                        _errorProvider.SetError(_searchForRadioButton,
                            Strings.NoSelectionOrInvalidBluetoothAddress);
                    }
                    else
                    {
                        // Require a friendly name to try and extract a serial number out of.
                        var info = _bdaListView.SelectedItems[0].Tag as BluetoothDeviceInfo;

                        // Without a friendly name, GetSelectedEntry could not take a serial from
                        // it, so the close is refused.
                        if ( string.IsNullOrEmpty( info.FriendlyName ) )
                        {
                            e.Cancel = true;
                            _errorProvider.SetError(_searchForRadioButton,
                                Strings.NoFriendlynameFoundForDevice);
                        }
                    }
                }
            }

            // When a check refused the close, the locator stays connected so the user can correct
            // the input or scan again.
            if (!e.Cancel)
            {
                _errorProvider.Clear();

                // _deviceLocator is null when Load cancelled before connecting.
                if (_deviceLocator != null &&
                    _deviceLocator.IsConnected())
                {
                    _deviceLocator.Disconnect();
                }
            }
        }

        private void _progressTimer_Tick(object sender, EventArgs e)
        {
            // The spinner is polled on each tick rather than driven by events, so it can lag the
            // locator's state by up to one interval.
            bool on = _deviceLocator.IsBusy();
            _progressPictureBox.Visible = on;
            _progressLabel.Visible = on;
        }
    }
}
