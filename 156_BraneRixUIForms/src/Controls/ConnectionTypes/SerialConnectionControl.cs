/*
 * Lets the user pick a serial port from a fixed drop-down list and exposes the choice as an
 * integer under C1SerialPort. A stored port number is turned back into its text form to select the
 * matching item, and every selection change is forwarded as DataChanged.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    public partial class SerialConnectionControl : UserControl, IConnectionTypeControl
    {

        public SerialConnectionControl(PropertyBag initialProperties)
        {
            InitializeComponent();
            InitializeProperties(initialProperties);
        }

        #region Event Handlers
        public event EventHandler DataChanged;
        #endregion

        #region IConnectionType

        public PropertyBag GetProperties()
        {
            // Parses the selected item's text as an int; with nothing selected SelectedItem is
            // null and ToString throws, so this depends on DataValid having returned true.
            return new PropertyBag { ["C1SerialPort"] = int.Parse(_serialPortCmb.SelectedItem.ToString()) };
        }

        public bool DataValid()
        {
            // The cast relies on the items being strings, which the designer list supplies.
            return !string.IsNullOrEmpty((string) _serialPortCmb.SelectedItem);
        }
        #endregion

        #region Private Methods
        private void InitializeProperties(PropertyBag initialProperties)
        {
            if (initialProperties.ValueExists("C1SerialPort"))
            {
                _serialPortCmb.SelectedItem = ((int)initialProperties["C1SerialPort"]).ToString();
            }
        }
        #endregion

        private void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }
    }
}
