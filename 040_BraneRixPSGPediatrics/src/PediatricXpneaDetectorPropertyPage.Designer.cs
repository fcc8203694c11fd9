using System;
using System.Windows.Forms;

namespace BraneRix.PSGPediatrics
{
    public partial class PediatricXpneaDetectorPropertyPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ErrorProvider _errorProvider;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PediatricXpneaDetectorPropertyPage));
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._linkToArousals = new System.Windows.Forms.CheckBox();
            this._lowestSaturationInput = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._lowestSatLabel = new System.Windows.Forms.Label();
            this._hypopneaDropInput = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._minNumberOfBreaths = new System.Windows.Forms.ComboBox();
            this._longest = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._apneaDropInput = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._linkToDesatDrop = new System.Windows.Forms.CheckBox();
            this._desaturationDropInput = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._desatDropLabel = new System.Windows.Forms.Label();
            this._centralMinDurationInput = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._minCentralDurationLabel = new System.Windows.Forms.Label();
            this._centralHasMinDuration = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._linkToArousals, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._lowestSaturationInput, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this._lowestSatLabel, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this._hypopneaDropInput, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._minNumberOfBreaths, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._longest, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._apneaDropInput, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._linkToDesatDrop, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this._desaturationDropInput, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this._desatDropLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this._centralMinDurationInput, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this._minCentralDurationLabel, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this._centralHasMinDuration, 0, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _linkToArousals
            // 
            resources.ApplyResources(this._linkToArousals, "_linkToArousals");
            this._linkToArousals.Name = "_linkToArousals";
            this._linkToArousals.UseVisualStyleBackColor = true;
            this._linkToArousals.CheckedChanged += new System.EventHandler(this.OnInputChanged);
            // 
            // _lowestSaturationInput
            // 
            resources.ApplyResources(this._lowestSaturationInput, "_lowestSaturationInput");
            this._lowestSaturationInput.Name = "_lowestSaturationInput";
            this._lowestSaturationInput.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // _lowestSatLabel
            // 
            resources.ApplyResources(this._lowestSatLabel, "_lowestSatLabel");
            this._lowestSatLabel.Name = "_lowestSatLabel";
            // 
            // _hypopneaDropInput
            // 
            resources.ApplyResources(this._hypopneaDropInput, "_hypopneaDropInput");
            this._hypopneaDropInput.Name = "_hypopneaDropInput";
            this._hypopneaDropInput.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._hypopneaDropInput.TextChanged += new System.EventHandler(this.OnInputChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _minNumberOfBreaths
            // 
            resources.ApplyResources(this._minNumberOfBreaths, "_minNumberOfBreaths");
            this._minNumberOfBreaths.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._minNumberOfBreaths.FormattingEnabled = true;
            this._minNumberOfBreaths.Items.AddRange(new object[] {
            resources.GetString("_minNumberOfBreaths.Items"),
            resources.GetString("_minNumberOfBreaths.Items1"),
            resources.GetString("_minNumberOfBreaths.Items2"),
            resources.GetString("_minNumberOfBreaths.Items3"),
            resources.GetString("_minNumberOfBreaths.Items4"),
            resources.GetString("_minNumberOfBreaths.Items5"),
            resources.GetString("_minNumberOfBreaths.Items6"),
            resources.GetString("_minNumberOfBreaths.Items7"),
            resources.GetString("_minNumberOfBreaths.Items8"),
            resources.GetString("_minNumberOfBreaths.Items9")});
            this._minNumberOfBreaths.Name = "_minNumberOfBreaths";
            // 
            // _longest
            // 
            resources.ApplyResources(this._longest, "_longest");
            this._longest.Name = "_longest";
            this._longest.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._longest.TextChanged += new System.EventHandler(this.OnInputChanged);
            // 
            // _apneaDropInput
            // 
            resources.ApplyResources(this._apneaDropInput, "_apneaDropInput");
            this._apneaDropInput.Name = "_apneaDropInput";
            this._apneaDropInput.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._apneaDropInput.TextChanged += new System.EventHandler(this.OnInputChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _linkToDesatDrop
            // 
            resources.ApplyResources(this._linkToDesatDrop, "_linkToDesatDrop");
            this._linkToDesatDrop.Name = "_linkToDesatDrop";
            this._linkToDesatDrop.UseVisualStyleBackColor = true;
            this._linkToDesatDrop.CheckedChanged += new System.EventHandler(this.OnLinkToDesatChecked);
            // 
            // _desaturationDropInput
            // 
            resources.ApplyResources(this._desaturationDropInput, "_desaturationDropInput");
            this._desaturationDropInput.Name = "_desaturationDropInput";
            this._desaturationDropInput.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._desaturationDropInput.TextChanged += new System.EventHandler(this.OnInputChanged);
            // 
            // _desatDropLabel
            // 
            resources.ApplyResources(this._desatDropLabel, "_desatDropLabel");
            this._desatDropLabel.Name = "_desatDropLabel";
            // 
            // _centralMinDurationInput
            // 
            resources.ApplyResources(this._centralMinDurationInput, "_centralMinDurationInput");
            this._centralMinDurationInput.Name = "_centralMinDurationInput";
            this._centralMinDurationInput.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._centralMinDurationInput.TextChanged += new System.EventHandler(this.OnInputChanged);
            // 
            // _minCentralDurationLabel
            // 
            resources.ApplyResources(this._minCentralDurationLabel, "_minCentralDurationLabel");
            this._minCentralDurationLabel.Name = "_minCentralDurationLabel";
            // 
            // _centralHasMinDuration
            // 
            resources.ApplyResources(this._centralHasMinDuration, "_centralHasMinDuration");
            this._centralHasMinDuration.Name = "_centralHasMinDuration";
            this._centralHasMinDuration.UseVisualStyleBackColor = true;
            this._centralHasMinDuration.CheckedChanged += new System.EventHandler(this.OnRequireDurationForCentralsChecked);
            // 
            // PediatricXpneaDetectorPropertyPage
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PediatricXpneaDetectorPropertyPage";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox _minNumberOfBreaths;
        private BraneRix.UI.Forms.Controls.NumericTextBox _longest;
        private System.Windows.Forms.Label label4;
        private BraneRix.UI.Forms.Controls.NumericTextBox _apneaDropInput;
        private BraneRix.UI.Forms.Controls.NumericTextBox _hypopneaDropInput;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _desatDropLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _desaturationDropInput;
        private System.Windows.Forms.CheckBox _centralHasMinDuration;
        private BraneRix.UI.Forms.Controls.NumericTextBox _centralMinDurationInput;
        private System.Windows.Forms.CheckBox _linkToDesatDrop;
        private BraneRix.UI.Forms.Controls.NumericTextBox _lowestSaturationInput;
        private System.Windows.Forms.Label _lowestSatLabel;
        private System.Windows.Forms.Label _minCentralDurationLabel;
        private System.Windows.Forms.CheckBox _linkToArousals;
        #endregion
    }
}
