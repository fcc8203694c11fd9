/*
 * Shows a modal dialog where the user picks a device for a new recording template, then builds
 * that template, optionally copied from an existing one. On load, PopulateDevices fills the
 * drop-down with device plugins that have a device UI plugin carrying the UIDevicePlugin caps
 * flag, and selects the first. After the dialog closes, callers read DeviceId for the selected
 * plugin's ID, and Template for a fresh template whose DeviceType is that ID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.Devices
{
  using BraneRix.ComponentModel;
  using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
  
  	public class AddRecordingTemplateDialog : Form
	{
		/// <summary>
		/// May be null. PopulateDevices then leaves the list empty, so DeviceId stays empty.
		/// </summary>
		private readonly IApplication _application;
		/// <summary>
		/// Optional source template. When it is null, Template returns a blank template.
		/// </summary>
		private readonly RecordingTemplate _basedOnTemplate;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _devicesComboBox;

		public AddRecordingTemplateDialog(IApplication application, RecordingTemplate basedOnTemplate)
		{
			InitializeComponent();
			_application = application;
			_basedOnTemplate = basedOnTemplate;
		}

		private void AddRecordingTemplate_Load(object sender, EventArgs e)
		{
			PopulateDevices();
		}

		private void PopulateDevices()
		{
			if(_application == null) return;
			
			IPlugin[] plugins = _application.Plugins.FindByType(PluginType.DeviceUI);
			_devicesComboBox.BeginUpdate();
			
			foreach (IPlugin p in plugins) {
        if (p is IDeviceUIPlugin) {
          IDeviceUIPlugin uiPlugin = p as IDeviceUIPlugin;
          // Device UI plugins must include the UIDevicePlugin caps flag
          if ((uiPlugin.Caps & DeviceUICaps.UIDevicePlugin) == DeviceUICaps.UIDevicePlugin) {
            // Each device UI plugin points at its device plugin through DeviceID. The combo box
            // stores the device plugin, not the UI plugin, and DeviceId later reads its ID.
            IDevicePlugin dPlugin = _application.Plugins.Find(uiPlugin.DeviceID) as IDevicePlugin;
            if (dPlugin != null) {
              _devicesComboBox.Items.Add(dPlugin);
            }
          }
        }
      }
			_devicesComboBox.EndUpdate();
			
			// Preselects the first device, so DeviceId is non-empty whenever at least one device
			// was found.
			if (_devicesComboBox.Items.Count > 0) _devicesComboBox.SelectedIndex = 0;
		}

		public RecordingTemplate Template
		{
			get
			{
				RecordingTemplate newTemplate = new RecordingTemplate();
				if (_basedOnTemplate != null)
				{
					// Copies the source by serialising it to XML and reading it back. The copy
					// gets a new GUID and an empty name, so it is a distinct template the user
					// must name. If the XML is null or empty, the blank template is kept.
					string xml = _basedOnTemplate.ToXML();
					if (!string.IsNullOrEmpty(xml))
					{
						newTemplate = RecordingTemplate.FromXml(xml);
						newTemplate.TemplateID = Guid.NewGuid().ToString();
						newTemplate.Name = string.Empty;
					}
				}
				// DeviceType is overwritten with the selected device even on a copy, and is empty
				// when nothing is selected.
				newTemplate.DeviceType = this.DeviceId;
				return newTemplate;
			}
		}

	  public string DeviceId {
			get {
				string deviceType = string.Empty;
				if (_devicesComboBox.SelectedItem == null) return deviceType;
			
				IDevicePlugin plugin = _devicesComboBox.SelectedItem as IDevicePlugin;
				if (plugin != null) deviceType = plugin.ID;
		    return deviceType;
			}
		}		

  	/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
				
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRecordingTemplateDialog));
      this._cancelButton = new System.Windows.Forms.Button();
      this._okButton = new System.Windows.Forms.Button();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.label1 = new System.Windows.Forms.Label();
      this._devicesComboBox = new System.Windows.Forms.ComboBox();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _cancelButton
      // 
      resources.ApplyResources(this._cancelButton, "_cancelButton");
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.UseVisualStyleBackColor = true;
      // 
      // _okButton
      // 
      resources.ApplyResources(this._okButton, "_okButton");
      this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._okButton.Name = "_okButton";
      this._okButton.UseVisualStyleBackColor = true;
      // 
      // flowLayoutPanel1
      // 
      resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
      this.flowLayoutPanel1.Controls.Add(this._cancelButton);
      this.flowLayoutPanel1.Controls.Add(this._okButton);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _devicesComboBox
      // 
      resources.ApplyResources(this._devicesComboBox, "_devicesComboBox");
      this._devicesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._devicesComboBox.FormattingEnabled = true;
      this._devicesComboBox.Name = "_devicesComboBox";
      // 
      // AddRecordingTemplateDialog
      // 
      this.AcceptButton = this._okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._cancelButton;
      this.Controls.Add(this._devicesComboBox);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.flowLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AddRecordingTemplateDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.AddRecordingTemplate_Load);
      this.flowLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
		#endregion
	}
}
