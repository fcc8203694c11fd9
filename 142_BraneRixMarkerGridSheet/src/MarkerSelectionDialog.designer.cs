using Lorvitor.ApplicationModel.ViewModels;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using Strings=BraneRix.MarkerGridSheet.Resources.Strings;

namespace BraneRix.MarkerGridSheet
{
  partial class MarkerSelectionDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerSelectionDialog));
      this._selectMarkersButton = new System.Windows.Forms.RadioButton();
      this._selectBoutsButton = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this._markersListView = new System.Windows.Forms.ListView();
      this._labelHeader = new System.Windows.Forms.ColumnHeader();
      this._typeHeader = new System.Windows.Forms.ColumnHeader();
      this._cancelButton = new System.Windows.Forms.Button();
      this._okButton = new System.Windows.Forms.Button();
      this._markerSearchTextBox = new BraneRix.UI.Forms.SearchBox();
      this._helpButton = new System.Windows.Forms.LinkLabel();
      this._exapandMarkerDuration = new System.Windows.Forms.CheckBox();
      this._expandLabel1 = new System.Windows.Forms.Label();
      this._beforeTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this._expandLabel2 = new System.Windows.Forms.Label();
      this._afterTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this._expandLabel3 = new System.Windows.Forms.Label();
      this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _selectMarkersButton
      // 
      resources.ApplyResources(this._selectMarkersButton, "_selectMarkersButton");
      this._selectMarkersButton.Name = "_selectMarkersButton";
      this._selectMarkersButton.TabStop = true;
      this._selectMarkersButton.UseVisualStyleBackColor = true;
      this._selectMarkersButton.CheckedChanged += new System.EventHandler(this._selectMarkersButton_CheckedChanged);
      // 
      // _selectBoutsButton
      // 
      resources.ApplyResources(this._selectBoutsButton, "_selectBoutsButton");
      this._selectBoutsButton.Name = "_selectBoutsButton";
      this._selectBoutsButton.TabStop = true;
      this._selectBoutsButton.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this._selectMarkersButton);
      this.groupBox1.Controls.Add(this._selectBoutsButton);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _markersListView
      // 
      resources.ApplyResources(this._markersListView, "_markersListView");
      this._markersListView.CheckBoxes = true;
      this._markersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelHeader,
            this._typeHeader});
      this._markersListView.FullRowSelect = true;
      this._markersListView.Name = "_markersListView";
      this._markersListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this._markersListView.UseCompatibleStateImageBehavior = false;
      this._markersListView.View = System.Windows.Forms.View.Details;
      this._markersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._markersListView_ItemChecked);
      // 
      // _labelHeader
      // 
      resources.ApplyResources(this._labelHeader, "_labelHeader");
      // 
      // _typeHeader
      // 
      resources.ApplyResources(this._typeHeader, "_typeHeader");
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
      // _markerSearchTextBox
      // 
      this._markerSearchTextBox.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this._markerSearchTextBox, "_markerSearchTextBox");
      this._markerSearchTextBox.Name = "_markerSearchTextBox";
      this._markerSearchTextBox.SearchTerm = "";
      this._markerSearchTextBox.ArrowKeyDownPressed += new System.EventHandler(this._markerSearchTextBox_ArrowKeyDownPressed);
      // 
      // _helpButton
      // 
      resources.ApplyResources(this._helpButton, "_helpButton");
      this._helpButton.Name = "_helpButton";
      this._helpButton.TabStop = true;
      this._helpButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._helpButton_LinkClicked);
      // 
      // _exapandMarkerDuration
      // 
      resources.ApplyResources(this._exapandMarkerDuration, "_exapandMarkerDuration");
      this._exapandMarkerDuration.Name = "_exapandMarkerDuration";
      this._exapandMarkerDuration.UseVisualStyleBackColor = true;
      this._exapandMarkerDuration.CheckedChanged += new System.EventHandler(this._exapandMarkerDuration_CheckedChanged);
      // 
      // _expandLabel1
      // 
      resources.ApplyResources(this._expandLabel1, "_expandLabel1");
      this._expandLabel1.Name = "_expandLabel1";
      // 
      // _beforeTextBox
      // 
      resources.ApplyResources(this._beforeTextBox, "_beforeTextBox");
      this._beforeTextBox.Name = "_beforeTextBox";
      this._beforeTextBox.Type = NumericType.Floating;
      this._beforeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._beforeTextBox_Validating);
      // 
      // _expandLabel2
      // 
      resources.ApplyResources(this._expandLabel2, "_expandLabel2");
      this._expandLabel2.Name = "_expandLabel2";
      // 
      // _afterTextBox
      // 
      resources.ApplyResources(this._afterTextBox, "_afterTextBox");
      this._afterTextBox.Name = "_afterTextBox";
      this._afterTextBox.Type = NumericType.Floating;
      this._afterTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._afterTextBox_Validating);
      // 
      // _expandLabel3
      // 
      resources.ApplyResources(this._expandLabel3, "_expandLabel3");
      this._expandLabel3.Name = "_expandLabel3";
      // 
      // _errorProvider
      // 
      this._errorProvider.ContainerControl = this;
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Controls.Add(this._exapandMarkerDuration);
      this.flowLayoutPanel1.Controls.Add(this._expandLabel1);
      this.flowLayoutPanel1.Controls.Add(this._beforeTextBox);
      this.flowLayoutPanel1.Controls.Add(this._expandLabel2);
      this.flowLayoutPanel1.Controls.Add(this._afterTextBox);
      this.flowLayoutPanel1.Controls.Add(this._expandLabel3);
      resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      // 
      // MarkerSelectionDialog
      // 
      this.AcceptButton = this._okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._cancelButton;
      this.Controls.Add(this.flowLayoutPanel1);
      this.Controls.Add(this._helpButton);
      this.Controls.Add(this._markerSearchTextBox);
      this.Controls.Add(this._okButton);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._markersListView);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MarkerSelectionDialog";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.MarkerSelectionDialog_Load);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MarkerSelectionDialog_KeyUp);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.RadioButton _selectMarkersButton;
    private System.Windows.Forms.RadioButton _selectBoutsButton;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ListView _markersListView;
    private System.Windows.Forms.ColumnHeader _labelHeader;
    private System.Windows.Forms.ColumnHeader _typeHeader;
    private System.Windows.Forms.Button _cancelButton;
    private System.Windows.Forms.Button _okButton;
    private SearchBox _markerSearchTextBox;
    private System.Windows.Forms.LinkLabel _helpButton;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox _exapandMarkerDuration;
    private System.Windows.Forms.Label _expandLabel1;
    private NumericTextBox _beforeTextBox;
    private System.Windows.Forms.Label _expandLabel2;
    private NumericTextBox _afterTextBox;
    private System.Windows.Forms.Label _expandLabel3;
    private System.Windows.Forms.ErrorProvider _errorProvider;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
  }
}
