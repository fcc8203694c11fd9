namespace BraneRix.UI.Forms.Settings
{
	partial class SignalMappingEditor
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalMappingEditor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._newTypeTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._newLabelTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._signalListView = new System.Windows.Forms.ListView();
			this._labelHeader = new System.Windows.Forms.ColumnHeader();
			this._oldTypeHeader = new System.Windows.Forms.ColumnHeader();
			this._newTypeHeader = new System.Windows.Forms.ColumnHeader();
			this._removeAliasButton = new System.Windows.Forms.Button();
			this._applyBestFitButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._newTypeTextBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this._newLabelTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _newTypeTextBox
			// 
			this._newTypeTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this._newTypeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			resources.ApplyResources(this._newTypeTextBox, "_newTypeTextBox");
			this._newTypeTextBox.Name = "_newTypeTextBox";
			this._newTypeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._newTypeTextBox_Validating);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _newLabelTextBox
			// 
			resources.ApplyResources(this._newLabelTextBox, "_newLabelTextBox");
			this._newLabelTextBox.Name = "_newLabelTextBox";
			this._newLabelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._newLabelTextBox_Validating);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _signalListView
			// 
			resources.ApplyResources(this._signalListView, "_signalListView");
			this._signalListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this._labelHeader,
				this._oldTypeHeader,
				this._newTypeHeader});
			this._signalListView.FullRowSelect = true;
			this._signalListView.GridLines = true;
			this._signalListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._signalListView.HideSelection = false;
			this._signalListView.Name = "_signalListView";
			this._signalListView.UseCompatibleStateImageBehavior = false;
			this._signalListView.View = System.Windows.Forms.View.Details;
			this._signalListView.SelectedIndexChanged += new System.EventHandler(this._signalListView_SelectedIndexChanged);
			// 
			// _labelHeader
			// 
			resources.ApplyResources(this._labelHeader, "_labelHeader");
			// 
			// _oldTypeHeader
			// 
			resources.ApplyResources(this._oldTypeHeader, "_oldTypeHeader");
			// 
			// _newTypeHeader
			// 
			resources.ApplyResources(this._newTypeHeader, "_newTypeHeader");
			// 
			// _removeAliasButton
			// 
			resources.ApplyResources(this._removeAliasButton, "_removeAliasButton");
			this._removeAliasButton.Name = "_removeAliasButton";
			this._removeAliasButton.UseVisualStyleBackColor = true;
			this._removeAliasButton.Click += new System.EventHandler(this._removeAliasButton_Click);
			// 
			// _applyBestFitButton
			// 
			resources.ApplyResources(this._applyBestFitButton, "_applyBestFitButton");
			this._applyBestFitButton.Name = "_applyBestFitButton";
			this._applyBestFitButton.UseVisualStyleBackColor = true;
			this._applyBestFitButton.Click += new System.EventHandler(this._applyBestFitButton_Click);
			// 
			// SignalMappingEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._applyBestFitButton);
			this.Controls.Add(this._removeAliasButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._signalListView);
			this.DoubleBuffered = true;
			this.Name = "SignalMappingEditor";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox _newTypeTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _newLabelTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView _signalListView;
		private System.Windows.Forms.ColumnHeader _labelHeader;
		private System.Windows.Forms.ColumnHeader _oldTypeHeader;
		private System.Windows.Forms.ColumnHeader _newTypeHeader;
		private System.Windows.Forms.Button _removeAliasButton;
		private System.Windows.Forms.Button _applyBestFitButton;
	}
}
