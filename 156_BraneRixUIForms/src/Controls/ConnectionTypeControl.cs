/*
 * Lets the user pick a connection type from a combo box and hosts the matching editor control
 * beneath it. The constructor lists every ConnectionType value. Initialize narrows that list to
 * the caller's types, stores the properties each editor is seeded from, selects a default and
 * forces one editor build. Each selection change swaps the hosted editor, moves the DataChanged
 * subscription onto the new one and relays its changes outward through this control's own
 * DataChanged. GetProperties, DataValid and ConnectionType all read from whichever editor and
 * selection are current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.Network;
using BraneRix.UI.Forms.Controls.ConnectionTypes;

namespace BraneRix.UI.Forms.Controls
{
    public class ConnectionTypeControl : UserControl
    {
        #region Fields ...

        /// <summary>
        /// The types offered in the combo box; Initialize replaces the whole list.
        /// </summary>
        private List<ConnectionType> _connectionTypes;

        /// <summary>
        /// Handed unchanged to every editor built on a selection change, so switching away and back
        /// re-seeds the editor from these values, not from what the user typed earlier.
        /// </summary>
        private PropertyBag _initialProperties;

        #endregion ... Fields

        #region UI Fields ...

        private IContainer components;
        private Label label1;
        private ComboBox _connectionTypeCmb;
        private Panel _connectionControlsPanel;
        private FlowLayoutPanel _connectionTypePanel;
        private FlowLayoutPanel flowLayoutPanel1;

        #endregion ... UI Fields

        #region Events ...

        public event EventHandler DataChanged;

        #endregion ... Events

        #region Constructors ...

        public ConnectionTypeControl()
        {
            InitializeComponent();

            _connectionTypes =
                Enum.GetValues(typeof(ConnectionType)).Cast<ConnectionType>().ToList();
            // Binding happens before the handler is attached, so the selection events raised here
            // build no editor and the panel stays empty until a selection change or Initialize.
            PopulateConnectionTypes();

            _connectionTypeCmb.SelectedIndexChanged += _connectionTypeCmb_SelectedIndexChanged;
        }

        #endregion ... Constructors

        #region Event Handlers ...

        private void _connectionTypeCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // At most one editor sits in the panel, so the first match is the one to unhook;
            // otherwise the discarded editor could still raise this control's DataChanged.
            var existing = _connectionControlsPanel.Controls.OfType<IConnectionTypeControl>().FirstOrDefault();
            if (existing != null)
                existing.DataChanged -= OnDataChanged;

            _connectionControlsPanel.Controls.Clear();

            IConnectionTypeControl newControl = null;
            // A selected value outside these five cases leaves the panel empty, so GetProperties
            // then returns null and DataValid returns false.
            switch ((ConnectionType)_connectionTypeCmb.SelectedValue)
            {
                case ConnectionType.LanWithPort:
                    newControl = ShowLanWithPortControls();
                    break;

                case ConnectionType.Lan:
                    newControl = ShowLanControls();
                    break;

                case ConnectionType.PinNumber:
                    newControl = ShowPinNumberControls();
                    break;

                case ConnectionType.Serial:
                    newControl = ShowSerialControls();
                    break;

                case ConnectionType.Bluetooth:
                    newControl = ShowBluetoothControls();
                    break;
            }

            if (newControl != null)
            {
                newControl.DataChanged += OnDataChanged;
                _connectionControlsPanel.Controls.Add((Control)newControl);

                // Raised once after the swap so listeners re-check validity for the new editor
                // before the user types anything; the sender here is this control, not the editor.
                OnDataChanged(this, EventArgs.Empty);
            }
        }

        private void OnDataChanged(object sender, EventArgs eventArgs)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, eventArgs);
            }
        }

        #endregion ... Event Handlers

        #region Public methods ...

        /// <summary>
        /// With a single type the selector row is hidden and only that editor shows.
        /// </summary>
        public void Initialize(List<ConnectionType> connectionTypes, ConnectionType defaultConnectionType,
                               PropertyBag initialProperties)
        {
            if (connectionTypes.Count == 1)
            {
                _connectionTypePanel.Visible = false;
            }

            // Detached while rebinding so the intermediate selections from setting DataSource
            // build no editors from half-set state.
            _connectionTypeCmb.SelectedIndexChanged -= _connectionTypeCmb_SelectedIndexChanged;

            _connectionTypes = connectionTypes;
            _initialProperties = initialProperties;

            PopulateConnectionTypes();

            _connectionTypeCmb.SelectedIndexChanged += _connectionTypeCmb_SelectedIndexChanged;

            // If the default is not offered, the selection stays where rebinding left it.
            if (connectionTypes.Contains(defaultConnectionType))
            {
                _connectionTypeCmb.SelectedValue = defaultConnectionType;
            }

            // Called directly because setting SelectedValue to the item already selected raises no
            // change event, yet an editor must exist. When the selection did change above, the
            // handler has already run once and this run replaces that editor with a fresh one.
            _connectionTypeCmb_SelectedIndexChanged(null, EventArgs.Empty);
        }

        #endregion ... Public methods

        #region Private methods ...

        private IConnectionTypeControl ShowBluetoothControls()
        {
            return new BluetoothConnectionControl(_initialProperties);
        }

        private IConnectionTypeControl ShowSerialControls()
        {
            return new SerialConnectionControl(_initialProperties);
        }

        private IConnectionTypeControl ShowLanControls()
        {
            return new LanConnectionControl(_initialProperties);
        }

        private IConnectionTypeControl ShowLanWithPortControls()
        {
            return new LanWithPortConnectionControl(_initialProperties);
        }

        private IConnectionTypeControl ShowPinNumberControls()
        {
            return new PinNumberConnectionControl(_initialProperties);
        }

        /// <summary>
        /// Binds anonymous items so the combo shows each description while SelectedValue yields the
        /// enum value itself.
        /// </summary>
        private void PopulateConnectionTypes()
        {
            var dataSource =
                _connectionTypes.Select(
                    enumValue =>
                    new
                    {
                        Value = enumValue,
                        Title = AppUtilities.ConnectionTypeDescription(enumValue)
                    }).ToList();

            _connectionTypeCmb.ValueMember = "Value";
            _connectionTypeCmb.DisplayMember = "Title";
            _connectionTypeCmb.DataSource = dataSource;
        }

        #endregion ... Private methods

        #region Public functions ...

        /// <summary>
        /// Returns null while no editor is hosted, for example before any selection has built one.
        /// </summary>
        public PropertyBag GetProperties()
        {
            var activeControl =
                _connectionControlsPanel.Controls.OfType<IConnectionTypeControl>().FirstOrDefault();
            if (activeControl != null)
            {
                return activeControl.GetProperties();
            }

            return null;
        }

        public bool DataValid()
        {
            var activeControl =
                _connectionControlsPanel.Controls.OfType<IConnectionTypeControl>().FirstOrDefault();

            // False when no editor is hosted; otherwise the editor decides.
            return activeControl != null && activeControl.DataValid();
        }

        /// <summary>
        /// With nothing selected SelectedValue is null and this cast throws.
        /// </summary>
        public ConnectionType ConnectionType { get { return (ConnectionType)_connectionTypeCmb.SelectedValue; } }

        #endregion ... Public functions

        #region Component Designer generated code ...

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts and layout come from the resource file. The selector row and editor panel flow one
        /// after the other, so hiding the selector row in Initialize moves the editor up.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectionTypeControl));
            label1 = new Label();
            _connectionTypeCmb = new ComboBox();
            _connectionControlsPanel = new Panel();
            _connectionTypePanel = new FlowLayoutPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _connectionTypePanel.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _connectionTypeCmb
            // 
            _connectionTypeCmb.DropDownStyle = ComboBoxStyle.DropDownList;
            _connectionTypeCmb.FormattingEnabled = true;
            resources.ApplyResources(_connectionTypeCmb, "_connectionTypeCmb");
            _connectionTypeCmb.Name = "_connectionTypeCmb";
            // 
            // _connectionControlsPanel
            // 
            resources.ApplyResources(_connectionControlsPanel, "_connectionControlsPanel");
            _connectionControlsPanel.Name = "_connectionControlsPanel";
            // 
            // _connectionTypePanel
            // 
            _connectionTypePanel.Controls.Add(label1);
            _connectionTypePanel.Controls.Add(_connectionTypeCmb);
            resources.ApplyResources(_connectionTypePanel, "_connectionTypePanel");
            _connectionTypePanel.Name = "_connectionTypePanel";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(_connectionTypePanel);
            flowLayoutPanel1.Controls.Add(_connectionControlsPanel);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // ConnectionTypeControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(flowLayoutPanel1);
            Name = "ConnectionTypeControl";
            _connectionTypePanel.ResumeLayout(false);
            _connectionTypePanel.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion ... Component Designer generated code
    }
}
