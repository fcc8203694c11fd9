/*
 * Lets the user enter a Bluetooth address and exposes it as a property bag under the key
 * BluetoothAddress. The constructor builds the designer controls first and then fills the box from
 * any stored address. Each text change is forwarded as DataChanged so a host can re-check
 * DataValid, which accepts only a 17-character entry. Key presses for G through Z without Ctrl or
 * Alt are dropped, so letters past F cannot be typed.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    public partial class BluetoothConnectionControl : UserControl, IConnectionTypeControl
    {
        private const int BDA_LENGTH = 17;

        public BluetoothConnectionControl(PropertyBag initialProperties)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes into _bdaTextBox.
            InitializeProperties(initialProperties);
        }

        #region Event Handlers
        public event EventHandler DataChanged;
        #endregion

        #region IConnectionType

        public PropertyBag GetProperties()
        {
            return new PropertyBag {["BluetoothAddress"] = _bdaTextBox.Text};
        }

        public bool DataValid()
        {
            return _bdaTextBox.Text.Length == BDA_LENGTH;
        }
        #endregion

        #region Private Methods
        private void InitializeProperties(PropertyBag initialProperties)
        {
            if(initialProperties.ValueExists("BluetoothAddress"))
            {
                // The cast assumes the stored value is a string; a value of another type throws
                // here.
                _bdaTextBox.Text = (string) initialProperties["BluetoothAddress"];
            }
        }
        #endregion

        private void _bdaTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode >= Keys.G && e.KeyCode <= Keys.Z
                && !e.Control && !e.Alt)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void _bdaTextBox_TextChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }
    }
}
