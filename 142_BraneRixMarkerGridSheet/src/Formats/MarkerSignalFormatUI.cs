/*
 * Edits a column's signal and reduction. Load fills the reduction list in the order of
 * MarkerSignalFormat.NumberProcessing and selects the current value by its integer. Then, when the
 * workspace is loaded, it lists each recording signal and selects the one that matches the
 * format's signal. ApplyChanges, reached through MarkerSignalFormatEditor, writes the chosen
 * values back and raises the notification that the format's setters do not raise.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.MarkerGridSheet.Formats
{
	public class MarkerSignalFormatUI : UserControl
	{
		#region Private Members
		private MarkerSignalFormatEditor _editor = null;
		private bool _hasLoaded = false;
		private IWorkspace _workspace = null;
		#endregion
		private System.ComponentModel.IContainer components;

		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox _signalsComboBox;
		private System.Windows.Forms.ComboBox _processingComboBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		
		
		#region Construction
		public MarkerSignalFormatUI(MarkerSignalFormatEditor editor, IWorkspace workspace)
		{
			InitializeComponent();

            _workspace = workspace;
			_editor = editor;
		}
		#endregion

		#region Apply Change
		internal void ApplyChanges()
		{
			if (_hasLoaded)
			{
                    // With no signal selected, the column's signal is kept as it is.
                    ISignal selectedSignal = _signalsComboBox.SelectedItem as ISignal;
                    if (selectedSignal != null)
                        _editor.SignalFormat.Signal = selectedSignal;
                    // SelectedIndex maps onto the enum by cast, so index 3 becomes PeakToPeak. An
                    // index of -1, from typed text or no choice, keeps the current reduction.
                    if (_processingComboBox.SelectedIndex >= 0)
                        _editor.SignalFormat.Processing = (MarkerSignalFormat.NumberProcessing)_processingComboBox.SelectedIndex;
                    _editor.SignalFormat.RaisePropertyChanged();
			}
		}
		#endregion

		#region Control Event Handlers
        private void MarkerIdentityFormatUI_Load(object sender, EventArgs e)
        {
            _processingComboBox.BeginUpdate();
            // Item order must match NumberProcessing, and the list must stay unsorted, because an
            // item's position is its enum value.
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.Average);
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.Minimum);
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.Maximum);
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.PeakToPeak);
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.StandardDeviation);
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.Variance);
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.RootMeanSquare);
            _processingComboBox.Items.Add(BraneRix.MarkerGridSheet.Resources.Strings.Sum);            
            _processingComboBox.EndUpdate();

            _processingComboBox.SelectedIndex = (int)_editor.SignalFormat.Processing;

            if (_workspace != null && _workspace.IsLoaded)
            {
                ISignal mySignal = null;
                foreach (ISignal signal in _workspace.Recording.Signals)
                {
                    _signalsComboBox.Items.Add(signal);
                    // IsMatch decides which listed signal stands for the stored one; if several
                    // match, the last one listed wins.
                    if (_editor.SignalFormat.Signal != null && _editor.SignalFormat.Signal.IsMatch(signal))
                    {
                        mySignal = signal;
                    }
                }

                if (mySignal != null)
                {
                    // Selection is by object, so the sorted display order of the list does not
                    // matter.
                    _signalsComboBox.SelectedItem = mySignal;
                }
            }



            // Set even without a loaded workspace, so ApplyChanges can still save a reduction when
            // no signal list was shown.
            _hasLoaded = true;
        }

        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerSignalFormatUI));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._signalsComboBox = new System.Windows.Forms.ComboBox();
			this._processingComboBox = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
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
			// _signalsComboBox
			// 
			resources.ApplyResources(this._signalsComboBox, "_signalsComboBox");
			this._signalsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._signalsComboBox.FormattingEnabled = true;
			this._signalsComboBox.Name = "_signalsComboBox";
			this._signalsComboBox.Sorted = true;
			// 
			// _processingComboBox
			// 
			resources.ApplyResources(this._processingComboBox, "_processingComboBox");
			this._processingComboBox.FormattingEnabled = true;
			this._processingComboBox.Name = "_processingComboBox";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._processingComboBox, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._signalsComboBox, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// MarkerSignalFormatUI
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "MarkerSignalFormatUI";
			this.Load += new System.EventHandler(this.MarkerIdentityFormatUI_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

        #endregion
	}
}
