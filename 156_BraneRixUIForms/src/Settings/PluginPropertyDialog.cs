/*
 * A read-only dialog that shows one plugin's name, status, ID, version, supplier, assembly
 * location and description. The fields are filled in the Load handler, not in the constructor. The
 * two link labels open the folder that holds the plugin's assembly or the supplier's web address.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
#pragma warning disable 1591
    public class PluginPropertyDialog : Form
    {
        private IPlugin _plugin;
        private System.ComponentModel.IContainer components = null;
        private Button _closeButton;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox _nameTextBox;
        private TextBox _idTextBox;
        private TextBox _versionTextBox;
        private LinkLabel _locationLinkLabel;
        private TextBox _descriptionTextBox;
        private TextBox _supplierTextBox;
        private Label label6;
        private LinkLabel _supplierURL;
        private Label label7;
        private TextBox _statusTextBox;
        private Label label8;
        private TableLayoutPanel tableLayoutPanel1;

        public PluginPropertyDialog(IPlugin plugin)
        {
            InitializeComponent();

            // The plugin is only stored here; the Load handler fills the fields, and a null plugin
            // leaves them all blank.
            _plugin = plugin;
        }

        private void PluginPropertyDialog_Load(object sender, EventArgs e)
        {
            if (_plugin != null)
            {
                _nameTextBox.Text = _plugin.Name;
                // The status text comes from PluginsOverviewPage, so this dialog and the overview
                // list word it the same way.
                _statusTextBox.Text = PluginsOverviewPage.GetStatusText(_plugin.Status);
                _idTextBox.Text = _plugin.ID;
                _versionTextBox.Text = _plugin.Version.ToString();
                // Supplier and SupplierURL exist only on the other IPlugin interface. A plugin
                // that does not implement it gives null, which leaves both fields empty.
                _supplierTextBox.Text = (_plugin as BraneRix.ComponentModel.IPlugin)?.Supplier;
                _supplierURL.Text = (_plugin as BraneRix.ComponentModel.IPlugin)?.SupplierURL;
                // This is the file of the assembly that defines the plugin's runtime type.
                _locationLinkLabel.Text = _plugin.GetType().Assembly.Location;
                _descriptionTextBox.Text = _plugin.Description;
            }
        }

        private void _locationLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link text holds the full assembly path, so its directory is what gets opened.
            Lorvitor.SystemUtilities.FileSystemUtils.BrowseToFolder(
                System.IO.Path.GetDirectoryName(_locationLinkLabel.Text)
                );
        }

        private void _supplierURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = _supplierURL.Text.ToLower();
            if (!url.Contains("http://") && !url.Contains("https://"))
                url = "http://" + url;

            System.Diagnostics.Process.Start(url);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginPropertyDialog));
            this._closeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._idTextBox = new System.Windows.Forms.TextBox();
            this._versionTextBox = new System.Windows.Forms.TextBox();
            this._locationLinkLabel = new System.Windows.Forms.LinkLabel();
            this._descriptionTextBox = new System.Windows.Forms.TextBox();
            this._supplierTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this._supplierURL = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this._statusTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _closeButton
            // 
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            // _nameTextBox
            // 
            resources.ApplyResources(this._nameTextBox, "_nameTextBox");
            this._nameTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.ReadOnly = true;
            // 
            // _idTextBox
            // 
            resources.ApplyResources(this._idTextBox, "_idTextBox");
            this._idTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this._idTextBox.Name = "_idTextBox";
            this._idTextBox.ReadOnly = true;
            // 
            // _versionTextBox
            // 
            resources.ApplyResources(this._versionTextBox, "_versionTextBox");
            this._versionTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this._versionTextBox.Name = "_versionTextBox";
            this._versionTextBox.ReadOnly = true;
            // 
            // _locationLinkLabel
            // 
            resources.ApplyResources(this._locationLinkLabel, "_locationLinkLabel");
            this._locationLinkLabel.AutoEllipsis = true;
            this._locationLinkLabel.Name = "_locationLinkLabel";
            this._locationLinkLabel.TabStop = true;
            this._locationLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._locationLinkLabel_LinkClicked);
            // 
            // _descriptionTextBox
            // 
            resources.ApplyResources(this._descriptionTextBox, "_descriptionTextBox");
            this._descriptionTextBox.MinimumSize = new System.Drawing.Size(4, 75);
            this._descriptionTextBox.Name = "_descriptionTextBox";
            this._descriptionTextBox.ReadOnly = true;
            // 
            // _supplierTextBox
            // 
            resources.ApplyResources(this._supplierTextBox, "_supplierTextBox");
            this._supplierTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this._supplierTextBox.Name = "_supplierTextBox";
            this._supplierTextBox.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // _supplierURL
            // 
            resources.ApplyResources(this._supplierURL, "_supplierURL");
            this._supplierURL.AutoEllipsis = true;
            this._supplierURL.Name = "_supplierURL";
            this._supplierURL.TabStop = true;
            this._supplierURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._supplierURL_LinkClicked);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // _statusTextBox
            // 
            resources.ApplyResources(this._statusTextBox, "_statusTextBox");
            this._statusTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this._statusTextBox.Name = "_statusTextBox";
            this._statusTextBox.ReadOnly = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._descriptionTextBox, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this._supplierURL, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this._locationLinkLabel, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this._statusTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._supplierTextBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this._versionTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._idTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this._nameTextBox, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // PluginPropertyDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PluginPropertyDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PluginPropertyDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
#pragma warning restore 1591
}
