using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.SleepTimeTool
{
	public partial class SleepTimeToolInfoPage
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

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.infoLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.infoLabel2 = new System.Windows.Forms.Label();
			this.infoLabel3 = new System.Windows.Forms.Label();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// infoLabel
			// 
			this.infoLabel.AutoSize = true;
			this.infoLabel.Location = new System.Drawing.Point( 3, 0 );
			this.infoLabel.MaximumSize = new System.Drawing.Size( 634, 0 );
			this.infoLabel.MinimumSize = new System.Drawing.Size( 550, 30 );
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size( 550, 30 );
			this.infoLabel.TabIndex = 0;
			this.infoLabel.UseMnemonic = false;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add( this.infoLabel );
			this.flowLayoutPanel1.Controls.Add( this.infoLabel2 );
			this.flowLayoutPanel1.Controls.Add( this.infoLabel3 );
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
			this.flowLayoutPanel1.MinimumSize = new System.Drawing.Size( 400, 50 );
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size( 590, 210 );
			this.flowLayoutPanel1.TabIndex = 1;
			// 
			// infoLabel2
			// 
			this.infoLabel2.AutoSize = true;
			this.infoLabel2.Location = new System.Drawing.Point( 3, 50 );
			this.infoLabel2.Margin = new System.Windows.Forms.Padding( 3, 20, 3, 0 );
			this.infoLabel2.MaximumSize = new System.Drawing.Size( 634, 0 );
			this.infoLabel2.MinimumSize = new System.Drawing.Size( 550, 30 );
			this.infoLabel2.Name = "infoLabel2";
			this.infoLabel2.Size = new System.Drawing.Size( 550, 30 );
			this.infoLabel2.TabIndex = 1;
			// 
			// infoLabel3
			// 
			this.infoLabel3.AutoSize = true;
			this.infoLabel3.Location = new System.Drawing.Point( 3, 100 );
			this.infoLabel3.Margin = new System.Windows.Forms.Padding( 3, 20, 3, 0 );
			this.infoLabel3.MaximumSize = new System.Drawing.Size( 634, 0 );
			this.infoLabel3.MinimumSize = new System.Drawing.Size( 550, 30 );
			this.infoLabel3.Name = "infoLabel3";
			this.infoLabel3.Size = new System.Drawing.Size( 550, 30 );
			this.infoLabel3.TabIndex = 2;
			// 
			// SleepTimeToolInfoPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.flowLayoutPanel1 );
			this.Name = "SleepTimeToolInfoPage";
			this.Size = new System.Drawing.Size( 590, 210 );
			this.flowLayoutPanel1.ResumeLayout( false );
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		private Label infoLabel;
		private FlowLayoutPanel flowLayoutPanel1;
		private Label infoLabel2;
		private Label infoLabel3;
	}
}
