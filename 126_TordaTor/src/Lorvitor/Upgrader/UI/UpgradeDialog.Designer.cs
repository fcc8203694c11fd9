namespace Lorvitor.Upgrader.UI
{
    partial class UpgradeDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _upgradeRequiredLabel;
        private System.Windows.Forms.Button _upgradeButton;
        private System.Windows.Forms.Button _skipButton;
        private System.Windows.Forms.PictureBox _logoPictureBox;
        private System.Windows.Forms.FlowLayoutPanel _mainFlowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _upgradeJobLayoutPanel;
        private System.Windows.Forms.TextBox _outputTextBox;
        private System.Windows.Forms.Label _optionalItemsLabel;
        private System.Windows.Forms.LinkLabel _backupLocationLabel;
        private System.Windows.Forms.ToolTip _backupLocationToolTip;
        private System.Windows.Forms.Label _descriptionLabel;
        private System.Windows.Forms.TableLayoutPanel _mainLayoutPanel;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UpgradeDialog ) );
            this._upgradeRequiredLabel = new System.Windows.Forms.Label();
            this._upgradeButton = new System.Windows.Forms.Button();
            this._skipButton = new System.Windows.Forms.Button();
            this._mainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._optionalItemsLabel = new System.Windows.Forms.Label();
            this._upgradeJobLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._backupLocationLabel = new System.Windows.Forms.LinkLabel();
            this._outputTextBox = new System.Windows.Forms.TextBox();
            this._logoPictureBox = new System.Windows.Forms.PictureBox();
            this._backupLocationToolTip = new System.Windows.Forms.ToolTip( this.components );
            this._mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._mainFlowLayoutPanel.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this._logoPictureBox ) ).BeginInit();
            this._mainLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // _upgradeRequiredLabel
            //
            this._upgradeRequiredLabel.BackColor = System.Drawing.Color.RoyalBlue;
            this._upgradeRequiredLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._upgradeRequiredLabel.Font = new System.Drawing.Font( "Tahoma", 15.75F );
            this._upgradeRequiredLabel.ForeColor = System.Drawing.Color.White;
            this._upgradeRequiredLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._upgradeRequiredLabel.Location = new System.Drawing.Point( 0, 0 );
            this._upgradeRequiredLabel.Margin = new System.Windows.Forms.Padding( 0 );
            this._upgradeRequiredLabel.Name = "_upgradeRequiredLabel";
            this._upgradeRequiredLabel.Padding = new System.Windows.Forms.Padding( 3 );
            this._upgradeRequiredLabel.Size = new System.Drawing.Size( 1080, 42 );
            this._upgradeRequiredLabel.TabIndex = 0;
            this._upgradeRequiredLabel.Text = "Upgrade required:";
            this._upgradeRequiredLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _upgradeButton
            //
            this._upgradeButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._upgradeButton.BackColor = System.Drawing.Color.SkyBlue;
            this._upgradeButton.FlatAppearance.BorderSize = 0;
            this._upgradeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._upgradeButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._upgradeButton.Location = new System.Drawing.Point( 908, 795 );
            this._upgradeButton.Name = "_upgradeButton";
            this._upgradeButton.Size = new System.Drawing.Size( 75, 25 );
            this._upgradeButton.TabIndex = 2;
            this._upgradeButton.Text = "OK";
            this._upgradeButton.UseVisualStyleBackColor = false;
            this._upgradeButton.Click += new System.EventHandler( this._upgradeButton_Click );
            //
            // _skipButton
            //
            this._skipButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._skipButton.BackColor = System.Drawing.Color.LightGray;
            this._skipButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this._skipButton.FlatAppearance.BorderSize = 0;
            this._skipButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._skipButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._skipButton.Location = new System.Drawing.Point( 993, 795 );
            this._skipButton.Name = "_skipButton";
            this._skipButton.Size = new System.Drawing.Size( 75, 25 );
            this._skipButton.TabIndex = 3;
            this._skipButton.Text = "Skip";
            this._skipButton.UseVisualStyleBackColor = false;
            //
            // _mainFlowLayoutPanel
            //
            this._mainFlowLayoutPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._mainFlowLayoutPanel.AutoScroll = true;
            this._mainFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainFlowLayoutPanel.Controls.Add( this._descriptionLabel );
            this._mainFlowLayoutPanel.Controls.Add( this._optionalItemsLabel );
            this._mainFlowLayoutPanel.Controls.Add( this._upgradeJobLayoutPanel );
            this._mainFlowLayoutPanel.Controls.Add( this._backupLocationLabel );
            this._mainFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._mainFlowLayoutPanel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F );
            this._mainFlowLayoutPanel.Location = new System.Drawing.Point( 0, 0 );
            this._mainFlowLayoutPanel.Margin = new System.Windows.Forms.Padding( 0 );
            this._mainFlowLayoutPanel.MaximumSize = new System.Drawing.Size( 0, 850 );
            this._mainFlowLayoutPanel.Name = "_mainFlowLayoutPanel";
            this._mainFlowLayoutPanel.Size = new System.Drawing.Size( 744, 723 );
            this._mainFlowLayoutPanel.TabIndex = 5;
            this._mainFlowLayoutPanel.WrapContents = false;
            //
            // _descriptionLabel
            //
            this._descriptionLabel.AutoSize = true;
            this._descriptionLabel.Location = new System.Drawing.Point( 3, 0 );
            this._descriptionLabel.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 13 );
            this._descriptionLabel.MaximumSize = new System.Drawing.Size( 740, 0 );
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size( 721, 32 );
            this._descriptionLabel.TabIndex = 12;
            this._descriptionLabel.Text = "Dalbevik has detected settings from a previous version, and will now upgrade. Please review the items listed below, then click OK to begin the upgrade.";
            //
            // _optionalItemsLabel
            //
            this._optionalItemsLabel.AutoSize = true;
            this._optionalItemsLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F );
            this._optionalItemsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._optionalItemsLabel.Location = new System.Drawing.Point( 3, 45 );
            this._optionalItemsLabel.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 10 );
            this._optionalItemsLabel.MaximumSize = new System.Drawing.Size( 740, 0 );
            this._optionalItemsLabel.Name = "_optionalItemsLabel";
            this._optionalItemsLabel.Size = new System.Drawing.Size( 730, 32 );
            this._optionalItemsLabel.TabIndex = 9;
            this._optionalItemsLabel.Text = "If you would prefer not to upgrade your old settngs to the new version and start with a fresh installation, then you can skip the upgrade by clicking on the Skip button.";
            //
            // _upgradeJobLayoutPanel
            //
            this._upgradeJobLayoutPanel.AutoSize = true;
            this._upgradeJobLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._upgradeJobLayoutPanel.Location = new System.Drawing.Point( 3, 90 );
            this._upgradeJobLayoutPanel.Name = "_upgradeJobLayoutPanel";
            this._upgradeJobLayoutPanel.Size = new System.Drawing.Size( 0, 0 );
            this._upgradeJobLayoutPanel.TabIndex = 8;
            //
            // _backupLocationLabel
            //
            this._backupLocationLabel.AutoSize = true;
            this._backupLocationLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
            this._backupLocationLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._backupLocationLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._backupLocationLabel.Location = new System.Drawing.Point( 3, 93 );
            this._backupLocationLabel.Name = "_backupLocationLabel";
            this._backupLocationLabel.Size = new System.Drawing.Size( 291, 13 );
            this._backupLocationLabel.TabIndex = 11;
            this._backupLocationLabel.TabStop = true;
            this._backupLocationLabel.Text = "Settings will be backed up to Documents\\DalbevikUpgrade";
            this._backupLocationToolTip.SetToolTip( this._backupLocationLabel, "Click to copy folder name to clipboard" );
            this._backupLocationLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkLabel1_LinkClicked );
            //
            // _outputTextBox
            //
            this._outputTextBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._outputTextBox.BackColor = System.Drawing.Color.White;
            this._outputTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._outputTextBox.Location = new System.Drawing.Point( 747, 0 );
            this._outputTextBox.Margin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
            this._outputTextBox.Multiline = true;
            this._outputTextBox.Name = "_outputTextBox";
            this._outputTextBox.ReadOnly = true;
            this._outputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._outputTextBox.Size = new System.Drawing.Size( 316, 723 );
            this._outputTextBox.TabIndex = 6;
            //
            // _logoPictureBox
            //
            this._logoPictureBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._logoPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._logoPictureBox.Location = new System.Drawing.Point( -1, 771 );
            this._logoPictureBox.Margin = new System.Windows.Forms.Padding( 0 );
            this._logoPictureBox.MinimumSize = new System.Drawing.Size( 50, 30 );
            this._logoPictureBox.Name = "_logoPictureBox";
            this._logoPictureBox.Size = new System.Drawing.Size( 301, 61 );
            this._logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._logoPictureBox.TabIndex = 4;
            this._logoPictureBox.TabStop = false;
            //
            // _mainLayoutPanel
            //
            this._mainLayoutPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._mainLayoutPanel.ColumnCount = 2;
            this._mainLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 70F ) );
            this._mainLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 30F ) );
            this._mainLayoutPanel.Controls.Add( this._mainFlowLayoutPanel, 0, 0 );
            this._mainLayoutPanel.Controls.Add( this._outputTextBox, 1, 0 );
            this._mainLayoutPanel.Location = new System.Drawing.Point( 5, 45 );
            this._mainLayoutPanel.Name = "_mainLayoutPanel";
            this._mainLayoutPanel.RowCount = 1;
            this._mainLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
            this._mainLayoutPanel.Size = new System.Drawing.Size( 1063, 723 );
            this._mainLayoutPanel.TabIndex = 7;
            //
            // UpgradeDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size( 1080, 832 );
            this.Controls.Add( this._mainLayoutPanel );
            this.Controls.Add( this._upgradeRequiredLabel );
            this.Controls.Add( this._logoPictureBox );
            this.Controls.Add( this._skipButton );
            this.Controls.Add( this._upgradeButton );
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size( 1100, 900 );
            this.MinimizeBox = false;
            this.Name = "UpgradeDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Dalbevik";
            this._mainFlowLayoutPanel.ResumeLayout( false );
            this._mainFlowLayoutPanel.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this._logoPictureBox ) ).EndInit();
            this._mainLayoutPanel.ResumeLayout( false );
            this._mainLayoutPanel.PerformLayout();
            this.ResumeLayout( false );
        }
    }
}
