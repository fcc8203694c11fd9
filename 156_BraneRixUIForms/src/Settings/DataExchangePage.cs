/*
 * A settings page that turns data exchange on or off and picks which data-exchange plugin to use.
 * InitializeSettings loads the stored flag, fills the combo with DataExchange plugins and
 * reselects the stored plugin ID. Selecting a plugin swaps in that plugin's own property control
 * and resizes the page to fit it. OnApply passes the check box and the selected plugin's ID to the
 * settings properties, then lets the plugin control apply its own values. The page keeps the
 * current plugin control in _activeControl between these calls.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
	public class DataExchangePage : SettingsPage
	{
        IApplication _application  = null;
		/// <summary>
		/// This holds the plugin control currently shown in _propertiesPanel. It is null until a
		/// plugin is selected, and it stays null when the plugin's control is not a UserControl.
		/// </summary>
		UserControl  _activeControl = null;
        Lorvitor.ComponentModel.SettingsProperties _applicationSettingsProperties = null;

        public DataExchangePage(IApplication application, Lorvitor.ComponentModel.SettingsProperties applicationSettingsProperties)
		{
			InitializeComponent();
		
			_application        = application;
            _applicationSettingsProperties  = applicationSettingsProperties;
        }

        public override string Heading
        {
            get { return Strings.DataExchange; }
        }

        public override System.Drawing.Image Image
        {
            get { return Images.Database_Refresh_32; }
        }
        
		public override Task OnApply()
		{
			// Without an application nothing is written, and the task still completes normally.
			if (_application != null)
			{
                _applicationSettingsProperties.Name = "ApplicationSettings";
                _applicationSettingsProperties.GetControlValue("EnableDataExchange", _enableDataExchangeCheckBox, false);
                // GetDataExchangeInterface supplies the combo's value as a plugin ID string rather
                // than the combo item itself.
                _applicationSettingsProperties.GetControlValue("ExchangeSystem", _exchangeInterfaceComboBox, GetDataExchangeInterface);

				// Let the exchange plugin do what ever it needs to do to make data exchange available.
				if ((_activeControl != null) && (_activeControl is IApplicationStorable))
				{
					((IApplicationStorable)_activeControl).Apply(_application);
				}
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// This returns the selected plugin's ID, or an empty string when nothing is selected
        /// (SelectedIndex -1) or when the selected item is not a DataExchangePlugin.
        /// </summary>
        private object GetDataExchangeInterface(ComboBox comboBox)
        {
			string exchangeID = string.Empty;
			
			if (_exchangeInterfaceComboBox.SelectedIndex >= 0)
			{
				DataExchangePlugin plugin = _exchangeInterfaceComboBox.SelectedItem as DataExchangePlugin;
				if (plugin != null)
				{
					exchangeID = plugin.ID;
				}
			}
			
            return exchangeID;
        }

        private void SelectExchangeItem(string id)
        {
			// A lookup that finds nothing, or finds a plugin of another kind, clears the selection
			// instead.
			var ex = _application.Plugins.Find(id);
			if ( (ex != null) && (ex is DataExchangePlugin))
			{
				// If ex is one of the combo's items, this raises SelectedIndexChanged, which
				// builds the plugin's property control.
				_exchangeInterfaceComboBox.SelectedItem = ex;
            }
            else
            {
                _exchangeInterfaceComboBox.SelectedIndex = -1;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlState();
        }

        private void UpdateControlState()
        {
            // The combo and the plugin property panel both follow the check box, so clearing it
            // greys out the whole exchange setup.
            _exchangeInterfaceComboBox.Enabled = _enableDataExchangeCheckBox.Checked;
			_propertiesPanel.Enabled           = _enableDataExchangeCheckBox.Checked;
        }

        private void _exchangeInterfaceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
			if( _exchangeInterfaceComboBox.SelectedItem == null )
			{
				_propertiesPanel.Controls.Clear();
				// With no plugin, the page keeps a fixed 210 pixels below the panel's top edge.
				// For example, a panel top of 40 gives a page height of 250.
				this.Height = _propertiesPanel.Top + 210;
			}
			else
			{
				DataExchangePlugin plugin = _exchangeInterfaceComboBox.SelectedItem as DataExchangePlugin;
				
				if ( plugin != null )
				{
					if (_activeControl != null)
					{
						// The previous plugin control is disposed before the panel is cleared, so
						// only one plugin control is ever hosted.
						_activeControl.Dispose();
						_propertiesPanel.Controls.Clear();
					}

					Control c = plugin.CreateExchangeProperties(_application, _applicationSettingsProperties);
					// The height is taken from the control's own size before it is docked with
					// Fill, because after docking its height follows the panel.
					this.Height = _propertiesPanel.Top + c.Height;
					_propertiesPanel.Controls.Add(c);
					c.Dock = DockStyle.Fill;
					_activeControl = c as UserControl;

					// Initialize runs only after the control is in the panel, so the plugin can
					// load its values into controls that are already parented.
					if (c is IApplicationStorable)
					{
						((IApplicationStorable)c).Initialize(_application);
					}
				}
			}
        }

        protected override Task InitializeSettings()
        {
            if (_application != null)
            {
                // A missing setting reads as false, which leaves data exchange disabled.
                _enableDataExchangeCheckBox.Checked = _application.Settings.GetBoolValue("EnableDataExchange", false);

				// Each call appends every DataExchange plugin to the combo's items.
				foreach (var plugin in _application.Plugins.FindByType(Lorvitor.ComponentModel.PluginType.DataExchange ) )
				{
					_exchangeInterfaceComboBox.Items.Add(plugin);
				}

				// The selection is made only after the items exist, so the stored ID can be
				// matched to a listed plugin. An empty stored ID gives no selection.
				SelectExchangeItem(_application.Settings.GetStringValue("ExchangeSystem", string.Empty));

				// This call is explicit because setting Checked raises CheckedChanged only when
				// the value changes. When the stored value equals the initial state, the enabled
				// state would otherwise never be synced.
				UpdateControlState();
			}
            return Task.CompletedTask;
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataExchangePage));
			this._propertiesPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this._exchangeInterfaceComboBox = new System.Windows.Forms.ComboBox();
			this._enableDataExchangeCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _propertiesPanel
			// 
			resources.ApplyResources(this._propertiesPanel, "_propertiesPanel");
			this._propertiesPanel.Name = "_propertiesPanel";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _exchangeInterfaceComboBox
			// 
			this._exchangeInterfaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._exchangeInterfaceComboBox, "_exchangeInterfaceComboBox");
			this._exchangeInterfaceComboBox.FormattingEnabled = true;
			this._exchangeInterfaceComboBox.Name = "_exchangeInterfaceComboBox";
			this._exchangeInterfaceComboBox.SelectedIndexChanged += new System.EventHandler(this._exchangeInterfaceComboBox_SelectedIndexChanged);
			// 
			// _enableDataExchangeCheckBox
			// 
			resources.ApplyResources(this._enableDataExchangeCheckBox, "_enableDataExchangeCheckBox");
			this._enableDataExchangeCheckBox.Name = "_enableDataExchangeCheckBox";
			this._enableDataExchangeCheckBox.UseVisualStyleBackColor = true;
			this._enableDataExchangeCheckBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// DataExchangePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._propertiesPanel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._exchangeInterfaceComboBox);
			this.Controls.Add(this._enableDataExchangeCheckBox);
			this.Name = "DataExchangePage";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Private Class Members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _enableDataExchangeCheckBox;
        private System.Windows.Forms.ComboBox _exchangeInterfaceComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel _propertiesPanel;

        #endregion
    }
}
