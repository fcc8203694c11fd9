using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
namespace BraneRix.Devices.AlsaVia
{
    partial class ConfigureDevicePage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureDevicePage));
            this._configureProgressBar = new System.Windows.Forms.ProgressBar();
            this._configureLabel = new System.Windows.Forms.Label();
            this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this._progressTimer = new System.Windows.Forms.Timer(this.components);
            this._configureResultLabel = new System.Windows.Forms.Label();
            this._configureResultPicture = new System.Windows.Forms.PictureBox();
            this._ejectDevice = new System.Windows.Forms.CheckBox();
            this._troubleShootButton = new System.Windows.Forms.Button();
            this._printHookupInstructions = new CommandLink();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._configureResultPicture)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _configureProgressBar
            // 
            resources.ApplyResources(this._configureProgressBar, "_configureProgressBar");
            this._configureProgressBar.Name = "_configureProgressBar";
            this._configureProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // _configureLabel
            // 
            resources.ApplyResources(this._configureLabel, "_configureLabel");
            this._configureLabel.Name = "_configureLabel";
            // 
            // _progressTimer
            // 
            this._progressTimer.Interval = 25;
            this._progressTimer.Tick += new System.EventHandler(this.OnProgressTimerTick);
            // 
            // _configureResultLabel
            // 
            resources.ApplyResources(this._configureResultLabel, "_configureResultLabel");
            this._configureResultLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._configureResultLabel.Name = "_configureResultLabel";
            // 
            // _configureResultPicture
            // 
            this._configureResultPicture.Image = global::BraneRix.Devices.AlsaVia.Properties.Resources.successfull;
            resources.ApplyResources(this._configureResultPicture, "_configureResultPicture");
            this._configureResultPicture.Name = "_configureResultPicture";
            this._configureResultPicture.TabStop = false;
            // 
            // _ejectDevice
            // 
            resources.ApplyResources(this._ejectDevice, "_ejectDevice");
            this._ejectDevice.Checked = true;
            this._ejectDevice.CheckState = System.Windows.Forms.CheckState.Checked;
            this._ejectDevice.Name = "_ejectDevice";
            this._ejectDevice.UseVisualStyleBackColor = true;
            this._ejectDevice.CheckedChanged += new System.EventHandler(this._ejectDevice_CheckedChanged);
            // 
            // _troubleShootButton
            // 
            resources.ApplyResources(this._troubleShootButton, "_troubleShootButton");
            this._troubleShootButton.Name = "_troubleShootButton";
            this._troubleShootButton.UseVisualStyleBackColor = true;
            // 
            // _printHookupInstructions
            // 
            resources.ApplyResources(this._printHookupInstructions, "_printHookupInstructions");
            this._printHookupInstructions.BackColor = System.Drawing.Color.Transparent;
            this._printHookupInstructions.Cursor = System.Windows.Forms.Cursors.Hand;
            this._printHookupInstructions.Image = global::BraneRix.Devices.AlsaVia.Properties.Resources.Cable_Guy;
            this._printHookupInstructions.IsDefault = false;
            this._printHookupInstructions.Name = "_printHookupInstructions";
            this._printHookupInstructions.Click += new System.EventHandler(this.OnPrintHookupCard);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._ejectDevice, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._printHookupInstructions, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._configureResultLabel);
            this.Controls.Add(this._troubleShootButton);
            this.Controls.Add(this._configureResultPicture);
            this.Controls.Add(this._configureLabel);
            this.Controls.Add(this._configureProgressBar);
            this.Name = "ConfigureDevicePage";
            ((System.ComponentModel.ISupportInitialize)(this._configureResultPicture)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ProgressBar _configureProgressBar;
        private Label _configureLabel;
        private BackgroundWorker _backgroundWorker;
        private Timer _progressTimer;
        private Label _configureResultLabel;
        private PictureBox _configureResultPicture;
        private CheckBox _ejectDevice;
        private Button _troubleShootButton;
        private CommandLink _printHookupInstructions;
        private TableLayoutPanel tableLayoutPanel1;
    }
}
