using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Controls.DeviceManager;

namespace BraneRix.Devices.ElratroDevicesUI
{
	/// <summary>
	/// Implements <see cref="DeviceConnectionControl"/>, which allows user to edit <see cref="DeviceInformation"/>
	/// properties of a <see cref="DeviceInformation"/> object. 
	/// </summary>
	public class ElratroRespSenseConnectionControl : DeviceConnectionControl
	{
		/// <summary>
		/// The device information that is handled by the control.
		/// </summary>
		private readonly DeviceInformation _deviceInformation;

		private IContainer components;
		private ErrorProvider errorProvider1;
		private ConnectionTypeControl _connectionTypeCtrl;

		/// <summary>
		/// Constructor with device information that is used to configure the UI.
		/// </summary>
		/// <param name="deviceInformation">Device information to be edited by user.</param>
		public ElratroRespSenseConnectionControl(DeviceInformation deviceInformation)
		{
			// Assigned before InitializeUi runs, because InitializeUi reads it.
			_deviceInformation = deviceInformation;			
			InitializeComponent();

			// Must follow InitializeComponent, which creates _connectionTypeCtrl.
			InitializeUi();
		}

		/// <summary>
		/// Initialize UI controls with the values found inside <see cref="_deviceInformation"/>.
		/// </summary>
		private void InitializeUi()
		{
			// Serial is the only option offered, while the stored connection type is passed in as
			// the current choice.
			_connectionTypeCtrl.Initialize(new List<ConnectionType> {ConnectionType.Serial}, _deviceInformation.ConnectionType, _deviceInformation.Properties);
		}

		/// <summary>
		/// Copies the settings that have been modified by user to <see cref="_deviceInformation"/>.
		/// </summary>
		public override void Save()
		{
			// The whole property bag is replaced here, so the serial values below must be written
			// after this line or they are lost.
			_deviceInformation.Properties = _connectionTypeCtrl.GetProperties();
			_deviceInformation.ConnectionType = _connectionTypeCtrl.ConnectionType;

			if (_deviceInformation.ConnectionType == ConnectionType.Serial)
			{
				// The speed is fixed at 9600 whatever the control returned.
				_deviceInformation.Properties["BaudRate"] = 9600;
				// The id is the type name and port joined with no separator, e.g. "RespSense" and
				// "COM3" give "RespSenseCOM3".
				_deviceInformation.Serial =  $"{_deviceInformation.TypeName}{_deviceInformation.Properties["C1SerialPort"]}";
			}

		}

		/// <summary>
		/// Gets a boolean deterining if the data on the control is valid. The user must call this before calling 
		/// <see cref="Save"/>.
		/// </summary>
		/// <returns>true if data on control is valid.</returns>
		public override bool DataValid()
		{
			return _connectionTypeCtrl.DataValid();
		}

		/// <summary>
		/// Raised from child controls
		/// </summary>
		/// <param name="sender">Sender object, normally the child control (WinForms style).</param>
		/// <param name="e">Detailed information provided by the sender control.</param>
		private void _controls_DataChanged(object sender, EventArgs e)
		{
			// Forwards child edits so the host sees that the data changed.
			OnDataChanged(sender, e); 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			_connectionTypeCtrl = new ConnectionTypeControl();
			errorProvider1 = new ErrorProvider(components);
			((ISupportInitialize)errorProvider1).BeginInit();
			SuspendLayout();
			// 
			// _connectionTypeCtrl
			// 
			_connectionTypeCtrl.AutoSize = true;
			_connectionTypeCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_connectionTypeCtrl.Location = new Point(3, 3);
			_connectionTypeCtrl.Margin = new Padding(3, 3, 3, 0);
			_connectionTypeCtrl.Name = "_connectionTypeCtrl";
			_connectionTypeCtrl.Size = new Size(396, 57);
			_connectionTypeCtrl.TabIndex = 10;
			_connectionTypeCtrl.DataChanged += _controls_DataChanged;
			// 
			// errorProvider1
			// 
			errorProvider1.ContainerControl = this;
			// 
			// ElratroRespSenseConnectionControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(_connectionTypeCtrl);
			Name = "ElratroOximeterConnectionControl";
			Size = new Size(402, 60);
			((ISupportInitialize)errorProvider1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
