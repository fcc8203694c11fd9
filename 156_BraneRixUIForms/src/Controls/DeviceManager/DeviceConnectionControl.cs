/*
 * Base control for a device's connection settings. Subclasses override Save and DataValid, and
 * call OnDataChanged when input changes so DataChanged subscribers hear of it. If not overridden,
 * DataValid reports false.
 */
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    public partial class DeviceConnectionControl : UserControl
    {
        protected DeviceConnectionControl()
        {
            InitializeComponent();
        }

        public virtual void Save()
        {
        }

        public virtual bool DataValid()
        {
            return false;
        }

        public event EventHandler DataChanged;
        protected void OnDataChanged( object sender, EventArgs e )
        {
            DataChanged?.Invoke(sender, e);
        }
    }
}
