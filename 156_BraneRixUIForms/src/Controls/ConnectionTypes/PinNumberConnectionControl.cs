/*
 * Collects a PIN and exposes it as a property bag under PinNumber. The constructor loads any
 * stored PIN through GetString, falling back to an empty string. Each text change is forwarded as
 * DataChanged, and DataValid accepts exactly six characters.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    public partial class PinNumberConnectionControl : UserControl, IConnectionTypeControl
    {
        private const int PIN_LENGTH = 6;

        public PinNumberConnectionControl(PropertyBag initialProperties)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it sets _pinNumberTextBox.Text; a TextChanged
            // raised by this assignment reaches no DataChanged handler, since none can be
            // subscribed yet.
            InitializeProperties(initialProperties);
        }

        #region Event Handlers
        public event EventHandler DataChanged;
        #endregion

        public PropertyBag GetProperties()
        {
            return new PropertyBag {["PinNumber"] = _pinNumberTextBox.Text};
        }

        public bool DataValid()
        {
            return _pinNumberTextBox.Text.Length == PIN_LENGTH;
        }

        #region Private Methods
        private void InitializeProperties(PropertyBag initialProperties)
        {
            _pinNumberTextBox.Text = initialProperties.GetString("PinNumber", string.Empty);
        }
        #endregion

        private void _pinNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }
    }
}
