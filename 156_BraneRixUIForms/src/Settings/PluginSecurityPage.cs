/*
 * Edits a semicolon-separated list of excluded plugin IDs held in the application settings.
 * InitializeSettings splits the stored string into the list box. Add opens a PluginSelectionDialog
 * over the application's plugins and appends the ID it returns. Remove drops the selected rows.
 * OnApply joins the rows back into one string and writes it to the settings. Both settings methods
 * do nothing when the page was built without a workspace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Core;
namespace BraneRix.UI.Forms.Settings
{
  /// <summary>
  /// Settings page whose only state that outlives it is the PluginExcludes string; the list box
  /// holds the working copy until OnApply.
  /// </summary>
  public class PluginSecurityPage : SettingsPage
  {
    #region Class Variables
    //Store the workspace
    private IWorkspace _workspace;

    private System.ComponentModel.IContainer components;
    private ListBox _excludeListBox;
    private PictureBox pictureBox1;
    private Label label1;
    private Button _addButton;
    private Button _removeButton;

    private string _filter = string.Empty;
    #endregion

    /// <summary>
    /// Initializes a new instance of the class
    /// </summary>
    public PluginSecurityPage(IWorkspace workspace)
    {
      InitializeComponent();

      //Set the workspace reference
      _workspace = workspace;
    }

    #region SettingsPage Overrides
    public override string Heading
    {
      get { return Strings.Security; }
    }

    public override Image Image
    {
      get { return Properties.Resources.Key_32_n_p; }
    }

    public override async System.Threading.Tasks.Task OnApply()
    {
      //Update the settings stored in the workspace
      if (_workspace != null)
      {
        // Rows are joined in display order with a trailing separator that the Trim below removes:
        // rows "A" and "B" give "A;B;" and then "A;B". An empty list gives an empty string.
        StringBuilder excludes = new StringBuilder();

        foreach (string pluginID in _excludeListBox.Items)
        {
          excludes.Append(pluginID + ";");
        }

        // Trim also removes a ';' at the start of the first ID or the end of the last, so the
        // stored string never begins or ends with a separator.
        _workspace.Application.Settings.PluginExcludes = excludes.ToString().Trim(';');
      }
    }
    #endregion

    private void _excludeListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The list uses MultiExtended selection, so Remove is enabled while one or more rows are
      // selected.
      _removeButton.Enabled = _excludeListBox.SelectedIndices.Count > 0;
    }

    private void _removeButton_Click(object sender, EventArgs e)
    {
      if(_excludeListBox.SelectedItems.Count > 0)
      {
        // The selected items are copied first so that removing rows does not change the
        // SelectedItems collection while it is being enumerated.
        List<object> items = new List<object>();

        foreach(object item in _excludeListBox.SelectedItems)
        {
          items.Add(item);
        }

        foreach(object item in items)
        {
          // Remove deletes the first equal entry. With duplicate IDs, this can take an earlier
          // unselected copy instead of the selected one.
          _excludeListBox.Items.Remove(item);
        }
      }
    }

    private void _addButton_Click(object sender, EventArgs e)
    {
      PluginSelectionDialog dlg = new PluginSelectionDialog(_workspace.Application.Plugins.Items);

      if (dlg.ShowDialog(this) == DialogResult.OK)
      {
        // No duplicate check is made. The ID is the dialog's combo box text, so it can be typed
        // rather than picked from the plugin list.
        _excludeListBox.Items.Add(dlg.PluginID);
      }
    }

    #region SettingsPage Overrides
    protected override async System.Threading.Tasks.Task InitializeSettings()
    {
      //Get the application object from the workspace
      if (_workspace != null)
      {
        //Get the plugin exclude list
        string pluginExcludes = _workspace.Application.Settings.PluginExcludes;

        if (!String.IsNullOrEmpty(pluginExcludes))
        {
          // RemoveEmptyEntries drops blanks from doubled or trailing separators: "A;;B;" yields
          // "A" and "B".
          string[] excludes = pluginExcludes.Split(new char[] { ';' },StringSplitOptions.RemoveEmptyEntries);

          foreach (string pluginID in excludes)
          {
            // Rows are appended to whatever the list already holds; nothing is cleared before
            // filling.
            _excludeListBox.Items.Add(pluginID);
          }
        }
      }
    }
    #endregion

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginSecurityPage));
      this._excludeListBox = new System.Windows.Forms.ListBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.label1 = new System.Windows.Forms.Label();
      this._addButton = new System.Windows.Forms.Button();
      this._removeButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // _excludeListBox
      // 
      resources.ApplyResources(this._excludeListBox, "_excludeListBox");
      this._excludeListBox.FormattingEnabled = true;
      this._excludeListBox.Name = "_excludeListBox";
      this._excludeListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this._excludeListBox.SelectedIndexChanged += new System.EventHandler(this._excludeListBox_SelectedIndexChanged);
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = global::BraneRix.UI.Forms.Properties.Resources.Key_32_n_p;
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _addButton
      // 
      resources.ApplyResources(this._addButton, "_addButton");
      this._addButton.Name = "_addButton";
      this._addButton.UseVisualStyleBackColor = true;
      this._addButton.Click += new System.EventHandler(this._addButton_Click);
      // 
      // _removeButton
      // 
      resources.ApplyResources(this._removeButton, "_removeButton");
      this._removeButton.Name = "_removeButton";
      this._removeButton.UseVisualStyleBackColor = true;
      this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
      // 
      // PluginSecurityPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._removeButton);
      this.Controls.Add(this._addButton);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this._excludeListBox);
      this.Name = "PluginSecurityPage";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
