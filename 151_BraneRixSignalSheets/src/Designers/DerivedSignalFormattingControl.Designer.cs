namespace BraneRix.SignalSheets.Designers
{
  partial class DerivedSignalFormattingControl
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

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DerivedSignalFormattingControl));
      this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this._derivedSignals = new System.Windows.Forms.ListBox();
      this._derivedSignalPropertyGrid = new System.Windows.Forms.PropertyGrid();
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // _errorProvider
      // 
      this._errorProvider.ContainerControl = this;
      // 
      // _derivedSignals
      // 
      resources.ApplyResources(this._derivedSignals, "_derivedSignals");
      this._derivedSignals.FormattingEnabled = true;
      this._derivedSignals.Name = "_derivedSignals";
      this._derivedSignals.SelectedIndexChanged += new System.EventHandler(this._derivedSignals_SelectedIndexChanged);
      // 
      // _derivedSignalPropertyGrid
      // 
      resources.ApplyResources(this._derivedSignalPropertyGrid, "_derivedSignalPropertyGrid");
      this._derivedSignalPropertyGrid.CommandsVisibleIfAvailable = false;
      this._derivedSignalPropertyGrid.Name = "_derivedSignalPropertyGrid";
      this._derivedSignalPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
      this._derivedSignalPropertyGrid.ToolbarVisible = false;
      // 
      // DerivedSignalFormattingControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._derivedSignalPropertyGrid);
      this.Controls.Add(this._derivedSignals);
      this.Name = "DerivedSignalFormattingControl";
      this.Load += new System.EventHandler(this.DerivedSignalFormattingControl_Load);
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.ErrorProvider _errorProvider;
    private System.Windows.Forms.PropertyGrid _derivedSignalPropertyGrid;
    private System.Windows.Forms.ListBox _derivedSignals;
  }
}
