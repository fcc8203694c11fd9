/*
 * Modal picker for a plugin ID. On load, the combo box is filled with the ID of each plugin passed
 * to the constructor. OK is enabled whenever the combo text is non-empty. PluginID returns that
 * text, whether it was chosen from the list or typed. The OK and Cancel buttons close the form
 * through their DialogResult values.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System;
using Lorvitor.ComponentModel;
namespace BraneRix.UI.Forms.Settings
{
  public class PluginSelectionDialog : Form
  {
    #region Class Variables
    private IPlugin[] _plugins;

    private System.ComponentModel.IContainer components;
    private ComboBox _pluginComboBoxes;
    private Label label1;
    private Button _cancelButton;
    private Button _okButton;
    #endregion

    public PluginSelectionDialog(IPlugin[] plugins)
    {
      InitializeComponent();

      _plugins = plugins;
    }

    private void PluginSelectionDialog_Load(object sender, EventArgs e)
    {
      // A null or empty array leaves the combo box empty, so only typed text can be returned.
      if(_plugins != null && _plugins.Length > 0)
      {
        foreach(IPlugin plugin in _plugins)
        {
          _pluginComboBoxes.Items.Add(plugin.ID);
        }
      }
    }

    private void _pluginComboBoxes_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    public string PluginID
    {
      // Reads Text rather than SelectedItem, so a typed value that matches no listed plugin is
      // still returned.
      get {  return _pluginComboBoxes.Text; }
    }

    private void _pluginComboBoxes_TextChanged(object sender, EventArgs e)
    {
      // Enabling follows every text change, including a selection from the list.
      _okButton.Enabled = !string.IsNullOrEmpty(_pluginComboBoxes.Text);
    }

    #region Disposal
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginSelectionDialog));
      this._pluginComboBoxes = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this._cancelButton = new System.Windows.Forms.Button();
      this._okButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // _pluginComboBoxes
      // 
      resources.ApplyResources(this._pluginComboBoxes, "_pluginComboBoxes");
      this._pluginComboBoxes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
      this._pluginComboBoxes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this._pluginComboBoxes.FormattingEnabled = true;
      this._pluginComboBoxes.Name = "_pluginComboBoxes";
      this._pluginComboBoxes.SelectedIndexChanged += new System.EventHandler(this._pluginComboBoxes_SelectedIndexChanged);
      this._pluginComboBoxes.TextChanged += new System.EventHandler(this._pluginComboBoxes_TextChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _cancelButton
      // 
      resources.ApplyResources(this._cancelButton, "_cancelButton");
      this._cancelButton.CausesValidation = false;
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
      // PluginSelectionDialog
      // 
      this.AcceptButton = this._okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._cancelButton;
      this.Controls.Add(this._okButton);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this.label1);
      this.Controls.Add(this._pluginComboBoxes);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PluginSelectionDialog";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(PluginSelectionDialog_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
