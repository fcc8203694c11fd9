namespace BraneRix.Devices.VideoDevicesUI.Generic
{
	partial class GenericVideoPropetiesPage
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericVideoPropetiesPage));
			this._videoDeviceComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this._testVideoButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this._videoInputComboBox = new System.Windows.Forms.ComboBox();
			this._videoSizeComboBox = new System.Windows.Forms.ComboBox();
			this._videoSubTypeComboBox = new System.Windows.Forms.ComboBox();
			this._analogStandardComboBox = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this._userTextBox = new System.Windows.Forms.TextBox();
			this._passwordTextBox = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this._devicePropertiesButton = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
			this._videoDelayTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this._urlComboBox = new System.Windows.Forms.ComboBox();
			this._findIPCameraButton = new System.Windows.Forms.Button();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this._windowNameTextBox = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this._showCursorCheckBox = new System.Windows.Forms.CheckBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.label10 = new System.Windows.Forms.Label();
			this._monitorNumberComboBox = new System.Windows.Forms.ComboBox();
			this._videoTestPanel = new System.Windows.Forms.Panel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this._logTextBox = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.flowLayoutPanel5.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// _videoDeviceComboBox
			// 
			resources.ApplyResources(this._videoDeviceComboBox, "_videoDeviceComboBox");
			this._videoDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._videoDeviceComboBox.FormattingEnabled = true;
			this._videoDeviceComboBox.Name = "_videoDeviceComboBox";
			this._videoDeviceComboBox.SelectedIndexChanged += new System.EventHandler(this._videoDeviceComboBox_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _testVideoButton
			// 
			resources.ApplyResources(this._testVideoButton, "_testVideoButton");
			this._testVideoButton.Name = "_testVideoButton";
			this._testVideoButton.UseVisualStyleBackColor = true;
			this._testVideoButton.Click += new System.EventHandler(this._testVideoButton_Click);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label4, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label5, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.label6, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this._videoInputComboBox, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._videoSizeComboBox, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this._videoSubTypeComboBox, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this._analogStandardComboBox, 1, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// _videoInputComboBox
			// 
			resources.ApplyResources(this._videoInputComboBox, "_videoInputComboBox");
			this._videoInputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._videoInputComboBox.FormattingEnabled = true;
			this._videoInputComboBox.Name = "_videoInputComboBox";
			this._videoInputComboBox.SelectedIndexChanged += new System.EventHandler(this._videoInputComboBox_SelectedIndexChanged);
			// 
			// _videoSizeComboBox
			// 
			resources.ApplyResources(this._videoSizeComboBox, "_videoSizeComboBox");
			this._videoSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._videoSizeComboBox.FormattingEnabled = true;
			this._videoSizeComboBox.Name = "_videoSizeComboBox";
			this._videoSizeComboBox.SelectedIndexChanged += new System.EventHandler(this._videoSizeComboBox_SelectedIndexChanged);
			// 
			// _videoSubTypeComboBox
			// 
			resources.ApplyResources(this._videoSubTypeComboBox, "_videoSubTypeComboBox");
			this._videoSubTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._videoSubTypeComboBox.FormattingEnabled = true;
			this._videoSubTypeComboBox.Name = "_videoSubTypeComboBox";
			this._videoSubTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._videoSubTypeComboBox_SelectedIndexChanged);
			// 
			// _analogStandardComboBox
			// 
			resources.ApplyResources(this._analogStandardComboBox, "_analogStandardComboBox");
			this._analogStandardComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._analogStandardComboBox.FormattingEnabled = true;
			this._analogStandardComboBox.Name = "_analogStandardComboBox";
			this._analogStandardComboBox.SelectedIndexChanged += new System.EventHandler(this._analogStandardComboBox_SelectedIndexChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this._userTextBox, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this._passwordTextBox, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.label8, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.label9, 1, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// _userTextBox
			// 
			resources.ApplyResources(this._userTextBox, "_userTextBox");
			this._userTextBox.Name = "_userTextBox";
			this._userTextBox.TextChanged += new System.EventHandler(this._userTextBox_TextChanged);
			// 
			// _passwordTextBox
			// 
			resources.ApplyResources(this._passwordTextBox, "_passwordTextBox");
			this._passwordTextBox.Name = "_passwordTextBox";
			this._passwordTextBox.TextChanged += new System.EventHandler(this._passwordTextBox_TextChanged);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this._videoDeviceComboBox);
			this.tabPage1.Controls.Add(this._devicePropertiesButton);
			this.tabPage1.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// _devicePropertiesButton
			// 
			resources.ApplyResources(this._devicePropertiesButton, "_devicePropertiesButton");
			this._devicePropertiesButton.Name = "_devicePropertiesButton";
			this._devicePropertiesButton.UseVisualStyleBackColor = true;
			this._devicePropertiesButton.Click += new System.EventHandler(this._devicePropertiesButton_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.tableLayoutPanel6);
			this.tabPage2.Controls.Add(this.tableLayoutPanel5);
			this.tabPage2.Controls.Add(this.label7);
			this.tabPage2.Controls.Add(this.tableLayoutPanel2);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel6
			// 
			resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
			this.tableLayoutPanel6.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.flowLayoutPanel5, 1, 0);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// flowLayoutPanel5
			// 
			resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
			this.flowLayoutPanel5.Controls.Add(this._videoDelayTextBox);
			this.flowLayoutPanel5.Controls.Add(this.label12);
			this.flowLayoutPanel5.Name = "flowLayoutPanel5";
			// 
			// _videoDelayTextBox
			// 
			resources.ApplyResources(this._videoDelayTextBox, "_videoDelayTextBox");
			this._videoDelayTextBox.Name = "_videoDelayTextBox";
			this._videoDelayTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Double;
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// tableLayoutPanel5
			// 
			resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
			this.tableLayoutPanel5.Controls.Add(this._urlComboBox, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this._findIPCameraButton, 1, 0);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			// 
			// _urlComboBox
			// 
			resources.ApplyResources(this._urlComboBox, "_urlComboBox");
			this._urlComboBox.FormattingEnabled = true;
			this._urlComboBox.Name = "_urlComboBox";
			this._urlComboBox.SelectedIndexChanged += new System.EventHandler(this._urlComboBox_SelectedIndexChanged);
			this._urlComboBox.TextChanged += new System.EventHandler(this._urlComboBox_TextChanged);
			// 
			// _findIPCameraButton
			// 
			resources.ApplyResources(this._findIPCameraButton, "_findIPCameraButton");
			this._findIPCameraButton.Name = "_findIPCameraButton";
			this._findIPCameraButton.UseVisualStyleBackColor = true;
			this._findIPCameraButton.Click += new System.EventHandler(this._findIPCameraButton_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this._windowNameTextBox);
			this.tabPage3.Controls.Add(this.label11);
			this.tabPage3.Controls.Add(this._showCursorCheckBox);
			this.tabPage3.Controls.Add(this.flowLayoutPanel1);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// _windowNameTextBox
			// 
			resources.ApplyResources(this._windowNameTextBox, "_windowNameTextBox");
			this._windowNameTextBox.Name = "_windowNameTextBox";
			this._windowNameTextBox.TextChanged += new System.EventHandler(this._windowNameTextBox_TextChanged);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// _showCursorCheckBox
			// 
			resources.ApplyResources(this._showCursorCheckBox, "_showCursorCheckBox");
			this._showCursorCheckBox.Name = "_showCursorCheckBox";
			this._showCursorCheckBox.UseVisualStyleBackColor = true;
			this._showCursorCheckBox.CheckedChanged += new System.EventHandler(this._showCursorCheckBox_CheckedChanged);
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.label10);
			this.flowLayoutPanel1.Controls.Add(this._monitorNumberComboBox);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// _monitorNumberComboBox
			// 
			this._monitorNumberComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._monitorNumberComboBox, "_monitorNumberComboBox");
			this._monitorNumberComboBox.FormattingEnabled = true;
			this._monitorNumberComboBox.Name = "_monitorNumberComboBox";
			this._monitorNumberComboBox.SelectedIndexChanged += new System.EventHandler(this._monitorNumberComboBox_SelectedIndexChanged);
			// 
			// _videoTestPanel
			// 
			resources.ApplyResources(this._videoTestPanel, "_videoTestPanel");
			this._videoTestPanel.Name = "_videoTestPanel";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.tabControl1, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// tableLayoutPanel4
			// 
			resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
			this.tableLayoutPanel4.Controls.Add(this._testVideoButton, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this._videoTestPanel, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this._logTextBox, 0, 2);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			// 
			// _logTextBox
			// 
			resources.ApplyResources(this._logTextBox, "_logTextBox");
			this._logTextBox.Name = "_logTextBox";
			this._logTextBox.ReadOnly = true;
			// 
			// GenericVideoPropetiesPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel3);
			this.Name = "GenericVideoPropetiesPage";
			this.Load += new System.EventHandler(this.LorvitorT1TemplatePropetiesPage_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.flowLayoutPanel5.ResumeLayout(false);
			this.flowLayoutPanel5.PerformLayout();
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button _testVideoButton;
		private System.Windows.Forms.ComboBox _videoDeviceComboBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox _videoInputComboBox;
		private System.Windows.Forms.ComboBox _videoSizeComboBox;
		private System.Windows.Forms.ComboBox _videoSubTypeComboBox;
		private System.Windows.Forms.ComboBox _analogStandardComboBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TextBox _userTextBox;
		private System.Windows.Forms.TextBox _passwordTextBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel _videoTestPanel;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TextBox _windowNameTextBox;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckBox _showCursorCheckBox;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox _monitorNumberComboBox;
		private System.Windows.Forms.Button _devicePropertiesButton;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.ComboBox _urlComboBox;
		private System.Windows.Forms.Button _findIPCameraButton;
		private System.Windows.Forms.TextBox _logTextBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
		private BraneRix.UI.Forms.Controls.NumericTextBox _videoDelayTextBox;
		private System.Windows.Forms.Label label12;
	}
}
