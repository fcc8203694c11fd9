using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.SleepTimeTool
{
	public partial class SleepTimeToolResultsPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.processLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.spinner = new System.Windows.Forms.PictureBox();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.completedLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.spinner ) ).BeginInit();
			this.SuspendLayout();
			// 
			// processLabel
			// 
			this.processLabel.AutoSize = true;
			this.processLabel.Location = new System.Drawing.Point( 3, 0 );
			this.processLabel.Name = "processLabel";
			this.processLabel.Size = new System.Drawing.Size( 123, 13 );
			this.processLabel.TabIndex = 0;
			this.processLabel.Text = "Processing Sleep Times";
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.Controls.Add( this.flowLayoutPanel2 );
			this.flowLayoutPanel.Controls.Add( this.completedLabel );
			this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel.Location = new System.Drawing.Point( 3, 3 );
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Padding = new System.Windows.Forms.Padding( 10, 10, 0, 0 );
			this.flowLayoutPanel.Size = new System.Drawing.Size( 584, 204 );
			this.flowLayoutPanel.TabIndex = 2;
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add( this.processLabel );
			this.flowLayoutPanel2.Controls.Add( this.spinner );
			this.flowLayoutPanel2.Location = new System.Drawing.Point( 13, 13 );
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size( 556, 33 );
			this.flowLayoutPanel2.TabIndex = 1;
			// 
			// spinner
			// 
			this.spinner.Location = new System.Drawing.Point( 132, 3 );
			this.spinner.Name = "spinner";
			this.spinner.Size = new System.Drawing.Size( 30, 30 );
			this.spinner.TabIndex = 1;
			this.spinner.TabStop = false;
			// 
			// completedLabel
			// 
			this.completedLabel.AutoSize = true;
			this.completedLabel.Location = new System.Drawing.Point( 13, 72 );
			this.completedLabel.Margin = new System.Windows.Forms.Padding( 3, 23, 3, 0 );
			this.completedLabel.Name = "completedLabel";
			this.completedLabel.Size = new System.Drawing.Size( 0, 13 );
			this.completedLabel.TabIndex = 2;
			// 
			// SleepTimeToolResultsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.flowLayoutPanel );
			this.Name = "SleepTimeToolResultsPage";
			this.Size = new System.Drawing.Size( 590, 210 );
			this.flowLayoutPanel.ResumeLayout( false );
			this.flowLayoutPanel.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout( false );
			this.flowLayoutPanel2.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.spinner ) ).EndInit();
			this.ResumeLayout( false );

		}

		#endregion

		private Label processLabel;
		private FlowLayoutPanel flowLayoutPanel;
		private FlowLayoutPanel flowLayoutPanel2;
		private PictureBox spinner;
		private BackgroundWorker backgroundWorker;
		private Label completedLabel;
	}
}
