/*
 * Edits the connection settings of a serial-adapter device record. The constructor stores the
 * record and a baud rate, builds the layout, then fills the embedded connection-type control with
 * Serial as the only choice plus the record's current type and properties. Save copies the
 * control's properties and type back into the record and, for a serial connection, adds the fixed
 * baud rate and builds the serial string. Validation and change events are passed straight through
 * from the embedded control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Controls.DeviceManager;


namespace BraneRix.Devices.ResMedDevicesUI
{
    public class ResMedSerialAdapterConnectionControl : DeviceConnectionControl
    {
        private readonly DeviceInformation _deviceInformation;
        /// <summary>
        /// Holds -1 only until the constructor overwrites it with the caller's baud rate.
        /// </summary>
        int BAUDRATE= -1;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private BraneRix.UI.Forms.Controls.ConnectionTypeControl _connectionTypeCtrl;

        public ResMedSerialAdapterConnectionControl(DeviceInformation deviceInformation, int baudrate)
        {
            _deviceInformation = deviceInformation;
            BAUDRATE = baudrate;

            InitializeComponent();
            InitializeUi();
        }

        private void InitializeUi()
        {
            if (_deviceInformation.Id == "TelmeTec.ResMedS10")
            {
                _connectionTypeCtrl.Initialize(new List<ConnectionType> { ConnectionType.Serial }, _deviceInformation.ConnectionType,_deviceInformation.Properties);
            }
            else
            {
                _connectionTypeCtrl.Initialize(new List<ConnectionType> { ConnectionType.Serial }, _deviceInformation.ConnectionType, _deviceInformation.Properties);
            }
        }

        public override void Save()
        {
            // The record's properties are replaced wholesale by the control's set, so BaudRate has
            // to be written after this line or it would be lost.
            _deviceInformation.Properties = _connectionTypeCtrl.GetProperties();
            _deviceInformation.ConnectionType = _connectionTypeCtrl.ConnectionType;

            if (_deviceInformation.ConnectionType == ConnectionType.Serial)
            {
                _deviceInformation.Properties["BaudRate"] = BAUDRATE;
                // Type name and port are concatenated, so type "X" on port "COM3" gives serial
                // "XCOM3".
                _deviceInformation.Serial = _deviceInformation.TypeName + _deviceInformation.Properties["C1SerialPort"];
            }
        }

        public override bool DataValid()
        {
            return _connectionTypeCtrl.DataValid();

        }

        private void _controls_DataChanged(object sender, EventArgs e)
        {
        
            OnDataChanged(sender, e);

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
            this.components = new System.ComponentModel.Container();
            this._connectionTypeCtrl = new BraneRix.UI.Forms.Controls.ConnectionTypeControl();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // _connectionTypeCtrl
            // 
            this._connectionTypeCtrl.AutoSize = true;
            this._connectionTypeCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._connectionTypeCtrl.Location = new System.Drawing.Point(3, 3);
            this._connectionTypeCtrl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._connectionTypeCtrl.Name = "_connectionTypeCtrl";
            this._connectionTypeCtrl.Size = new System.Drawing.Size(396, 57);
            this._connectionTypeCtrl.TabIndex = 10;
            this._connectionTypeCtrl.DataChanged += new System.EventHandler(this._controls_DataChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ResMedSerialAdapterConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._connectionTypeCtrl);
            this.Name = "ElratroOximeterConnectionControl";
            this.Size = new System.Drawing.Size(402, 60);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
