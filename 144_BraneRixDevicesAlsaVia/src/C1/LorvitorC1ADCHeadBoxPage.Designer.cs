namespace BraneRix.Devices.AlsaVia.C1
{
	partial class LorvitorC1ADCHeadBoxPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorC1ADCHeadBoxPage));
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this._bp1 = new System.Windows.Forms.CheckBox();
			this._bp2 = new System.Windows.Forms.CheckBox();
			this._bp3 = new System.Windows.Forms.CheckBox();
			this._bp4 = new System.Windows.Forms.CheckBox();
			this._bp1Link = new System.Windows.Forms.LinkLabel();
			this._bp2Link = new System.Windows.Forms.LinkLabel();
			this._bp3Link = new System.Windows.Forms.LinkLabel();
			this._bp4Link = new System.Windows.Forms.LinkLabel();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this._bp5 = new System.Windows.Forms.CheckBox();
			this._bp6 = new System.Windows.Forms.CheckBox();
			this._bp7 = new System.Windows.Forms.CheckBox();
			this._bp8 = new System.Windows.Forms.CheckBox();
			this._bp9 = new System.Windows.Forms.CheckBox();
			this._bp10 = new System.Windows.Forms.CheckBox();
			this._bp11 = new System.Windows.Forms.CheckBox();
			this._bp12 = new System.Windows.Forms.CheckBox();
			this._bp5Link = new System.Windows.Forms.LinkLabel();
			this._bp6Link = new System.Windows.Forms.LinkLabel();
			this._bp7Link = new System.Windows.Forms.LinkLabel();
			this._bp8Link = new System.Windows.Forms.LinkLabel();
			this._bp9Link = new System.Windows.Forms.LinkLabel();
			this._bp10Link = new System.Windows.Forms.LinkLabel();
			this._bp11Link = new System.Windows.Forms.LinkLabel();
			this._bp12Link = new System.Windows.Forms.LinkLabel();
			this._diffrentialPressureCheckBox = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this._bipolarSensorMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel3.Controls.Add(this._bp1, 1, 3);
			this.tableLayoutPanel3.Controls.Add(this._bp2, 1, 4);
			this.tableLayoutPanel3.Controls.Add(this._bp3, 1, 5);
			this.tableLayoutPanel3.Controls.Add(this._bp4, 1, 6);
			this.tableLayoutPanel3.Controls.Add(this._bp1Link, 2, 3);
			this.tableLayoutPanel3.Controls.Add(this._bp2Link, 2, 4);
			this.tableLayoutPanel3.Controls.Add(this._bp3Link, 2, 5);
			this.tableLayoutPanel3.Controls.Add(this._bp4Link, 2, 6);
			this.tableLayoutPanel3.Controls.Add(this.label8, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.label9, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.label10, 0, 3);
			this.tableLayoutPanel3.Controls.Add(this.label11, 0, 4);
			this.tableLayoutPanel3.Controls.Add(this.label12, 0, 5);
			this.tableLayoutPanel3.Controls.Add(this.label13, 0, 6);
			this.tableLayoutPanel3.Controls.Add(this.label1, 0, 7);
			this.tableLayoutPanel3.Controls.Add(this.label2, 0, 8);
			this.tableLayoutPanel3.Controls.Add(this.label3, 0, 9);
			this.tableLayoutPanel3.Controls.Add(this.label4, 0, 10);
			this.tableLayoutPanel3.Controls.Add(this.label5, 0, 11);
			this.tableLayoutPanel3.Controls.Add(this.label6, 0, 12);
			this.tableLayoutPanel3.Controls.Add(this.label7, 0, 13);
			this.tableLayoutPanel3.Controls.Add(this.label14, 0, 14);
			this.tableLayoutPanel3.Controls.Add(this._bp5, 1, 7);
			this.tableLayoutPanel3.Controls.Add(this._bp6, 1, 8);
			this.tableLayoutPanel3.Controls.Add(this._bp7, 1, 9);
			this.tableLayoutPanel3.Controls.Add(this._bp8, 1, 10);
			this.tableLayoutPanel3.Controls.Add(this._bp9, 1, 11);
			this.tableLayoutPanel3.Controls.Add(this._bp10, 1, 12);
			this.tableLayoutPanel3.Controls.Add(this._bp11, 1, 13);
			this.tableLayoutPanel3.Controls.Add(this._bp12, 1, 14);
			this.tableLayoutPanel3.Controls.Add(this._bp5Link, 2, 7);
			this.tableLayoutPanel3.Controls.Add(this._bp6Link, 2, 8);
			this.tableLayoutPanel3.Controls.Add(this._bp7Link, 2, 9);
			this.tableLayoutPanel3.Controls.Add(this._bp8Link, 2, 10);
			this.tableLayoutPanel3.Controls.Add(this._bp9Link, 2, 11);
			this.tableLayoutPanel3.Controls.Add(this._bp10Link, 2, 12);
			this.tableLayoutPanel3.Controls.Add(this._bp11Link, 2, 13);
			this.tableLayoutPanel3.Controls.Add(this._bp12Link, 2, 14);
			this.tableLayoutPanel3.Controls.Add(this._diffrentialPressureCheckBox, 1, 2);
			this.tableLayoutPanel3.Controls.Add(this.label15, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.label16, 2, 2);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// _bp1
			// 
			resources.ApplyResources(this._bp1, "_bp1");
			this._bp1.Name = "_bp1";
			this._bp1.UseVisualStyleBackColor = true;
			// 
			// _bp2
			// 
			resources.ApplyResources(this._bp2, "_bp2");
			this._bp2.Name = "_bp2";
			this._bp2.UseVisualStyleBackColor = true;
			// 
			// _bp3
			// 
			resources.ApplyResources(this._bp3, "_bp3");
			this._bp3.Name = "_bp3";
			this._bp3.UseVisualStyleBackColor = true;
			// 
			// _bp4
			// 
			resources.ApplyResources(this._bp4, "_bp4");
			this._bp4.Name = "_bp4";
			this._bp4.UseVisualStyleBackColor = true;
			// 
			// _bp1Link
			// 
			resources.ApplyResources(this._bp1Link, "_bp1Link");
			this._bp1Link.AutoEllipsis = true;
			this._bp1Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp1Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp1Link.Name = "_bp1Link";
			this._bp1Link.TabStop = true;
			// 
			// _bp2Link
			// 
			resources.ApplyResources(this._bp2Link, "_bp2Link");
			this._bp2Link.AutoEllipsis = true;
			this._bp2Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp2Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp2Link.Name = "_bp2Link";
			this._bp2Link.TabStop = true;
			// 
			// _bp3Link
			// 
			resources.ApplyResources(this._bp3Link, "_bp3Link");
			this._bp3Link.AutoEllipsis = true;
			this._bp3Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp3Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp3Link.Name = "_bp3Link";
			this._bp3Link.TabStop = true;
			// 
			// _bp4Link
			// 
			resources.ApplyResources(this._bp4Link, "_bp4Link");
			this._bp4Link.AutoEllipsis = true;
			this._bp4Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp4Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp4Link.Name = "_bp4Link";
			this._bp4Link.TabStop = true;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.tableLayoutPanel3.SetColumnSpan(this.label8, 3);
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.tableLayoutPanel3.SetColumnSpan(this.label9, 3);
			this.label9.Name = "label9";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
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
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// _bp5
			// 
			resources.ApplyResources(this._bp5, "_bp5");
			this._bp5.Name = "_bp5";
			this._bp5.UseVisualStyleBackColor = true;
			// 
			// _bp6
			// 
			resources.ApplyResources(this._bp6, "_bp6");
			this._bp6.Name = "_bp6";
			this._bp6.UseVisualStyleBackColor = true;
			// 
			// _bp7
			// 
			resources.ApplyResources(this._bp7, "_bp7");
			this._bp7.Name = "_bp7";
			this._bp7.UseVisualStyleBackColor = true;
			// 
			// _bp8
			// 
			resources.ApplyResources(this._bp8, "_bp8");
			this._bp8.Name = "_bp8";
			this._bp8.UseVisualStyleBackColor = true;
			// 
			// _bp9
			// 
			resources.ApplyResources(this._bp9, "_bp9");
			this._bp9.Name = "_bp9";
			this._bp9.UseVisualStyleBackColor = true;
			// 
			// _bp10
			// 
			resources.ApplyResources(this._bp10, "_bp10");
			this._bp10.Name = "_bp10";
			this._bp10.UseVisualStyleBackColor = true;
			// 
			// _bp11
			// 
			resources.ApplyResources(this._bp11, "_bp11");
			this._bp11.Name = "_bp11";
			this._bp11.UseVisualStyleBackColor = true;
			// 
			// _bp12
			// 
			resources.ApplyResources(this._bp12, "_bp12");
			this._bp12.Name = "_bp12";
			this._bp12.UseVisualStyleBackColor = true;
			// 
			// _bp5Link
			// 
			resources.ApplyResources(this._bp5Link, "_bp5Link");
			this._bp5Link.AutoEllipsis = true;
			this._bp5Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp5Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp5Link.Name = "_bp5Link";
			this._bp5Link.TabStop = true;
			// 
			// _bp6Link
			// 
			resources.ApplyResources(this._bp6Link, "_bp6Link");
			this._bp6Link.AutoEllipsis = true;
			this._bp6Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp6Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp6Link.Name = "_bp6Link";
			this._bp6Link.TabStop = true;
			// 
			// _bp7Link
			// 
			resources.ApplyResources(this._bp7Link, "_bp7Link");
			this._bp7Link.AutoEllipsis = true;
			this._bp7Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp7Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp7Link.Name = "_bp7Link";
			this._bp7Link.TabStop = true;
			// 
			// _bp8Link
			// 
			resources.ApplyResources(this._bp8Link, "_bp8Link");
			this._bp8Link.AutoEllipsis = true;
			this._bp8Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp8Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp8Link.Name = "_bp8Link";
			this._bp8Link.TabStop = true;
			// 
			// _bp9Link
			// 
			resources.ApplyResources(this._bp9Link, "_bp9Link");
			this._bp9Link.AutoEllipsis = true;
			this._bp9Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp9Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp9Link.Name = "_bp9Link";
			this._bp9Link.TabStop = true;
			// 
			// _bp10Link
			// 
			resources.ApplyResources(this._bp10Link, "_bp10Link");
			this._bp10Link.AutoEllipsis = true;
			this._bp10Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp10Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp10Link.Name = "_bp10Link";
			this._bp10Link.TabStop = true;
			// 
			// _bp11Link
			// 
			resources.ApplyResources(this._bp11Link, "_bp11Link");
			this._bp11Link.AutoEllipsis = true;
			this._bp11Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp11Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp11Link.Name = "_bp11Link";
			this._bp11Link.TabStop = true;
			// 
			// _bp12Link
			// 
			resources.ApplyResources(this._bp12Link, "_bp12Link");
			this._bp12Link.AutoEllipsis = true;
			this._bp12Link.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._bp12Link.LinkColor = System.Drawing.Color.RoyalBlue;
			this._bp12Link.Name = "_bp12Link";
			this._bp12Link.TabStop = true;
			// 
			// _diffrentialPressureCheckBox
			// 
			resources.ApplyResources(this._diffrentialPressureCheckBox, "_diffrentialPressureCheckBox");
			this._diffrentialPressureCheckBox.Name = "_diffrentialPressureCheckBox";
			this._diffrentialPressureCheckBox.UseVisualStyleBackColor = true;
			this._diffrentialPressureCheckBox.CheckedChanged += new System.EventHandler(this._diffrentialPressureCheckBox_CheckedChanged);
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// _bipolarSensorMenu
			// 
			this._bipolarSensorMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this._bipolarSensorMenu.Name = "_sensorMenu";
			this._bipolarSensorMenu.ShowImageMargin = false;
			this._bipolarSensorMenu.ShowItemToolTips = false;
			resources.ApplyResources(this._bipolarSensorMenu, "_bipolarSensorMenu");
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// LorvitorC1ADCHeadBoxPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel3);
			this.Controls.Add(this.pictureBox1);
			this.Name = "LorvitorC1ADCHeadBoxPage";
			this.Load += new System.EventHandler(this.LorvitorT1HeadBoxPage_Load);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.CheckBox _bp1;
		private System.Windows.Forms.CheckBox _bp2;
		private System.Windows.Forms.CheckBox _bp3;
		private System.Windows.Forms.CheckBox _bp4;
		private System.Windows.Forms.LinkLabel _bp1Link;
		private System.Windows.Forms.LinkLabel _bp2Link;
		private System.Windows.Forms.LinkLabel _bp3Link;
		private System.Windows.Forms.LinkLabel _bp4Link;
		private System.Windows.Forms.ContextMenuStrip _bipolarSensorMenu;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.CheckBox _bp5;
		private System.Windows.Forms.CheckBox _bp6;
		private System.Windows.Forms.CheckBox _bp7;
		private System.Windows.Forms.CheckBox _bp8;
		private System.Windows.Forms.CheckBox _bp9;
		private System.Windows.Forms.CheckBox _bp10;
		private System.Windows.Forms.CheckBox _bp11;
		private System.Windows.Forms.CheckBox _bp12;
		private System.Windows.Forms.LinkLabel _bp5Link;
		private System.Windows.Forms.LinkLabel _bp6Link;
		private System.Windows.Forms.LinkLabel _bp7Link;
		private System.Windows.Forms.LinkLabel _bp8Link;
		private System.Windows.Forms.LinkLabel _bp9Link;
		private System.Windows.Forms.LinkLabel _bp10Link;
		private System.Windows.Forms.LinkLabel _bp11Link;
		private System.Windows.Forms.LinkLabel _bp12Link;
		private System.Windows.Forms.CheckBox _diffrentialPressureCheckBox;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
	}
}
