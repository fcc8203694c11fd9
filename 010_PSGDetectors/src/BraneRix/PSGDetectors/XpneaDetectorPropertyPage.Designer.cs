using BraneRix.ComponentModel.ViewModels;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PSGDetectors
{
    partial class XpneaDetectorPropertyPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XpneaDetectorPropertyPage));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.shortestDurTextbox = new NumericTextBox();
            this.shortestDurLabel = new System.Windows.Forms.Label();
            this.longestDurTextbox = new NumericTextBox();
            this.longestDurLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.desatLowestLabel = new System.Windows.Forms.Label();
            this.desatLowestTextbox = new NumericTextBox();
            this.hypopStandaloneTextbox = new NumericTextBox();
            this.hypopPercentageTextbox = new NumericTextBox();
            this.apneaPercentageTextbox = new NumericTextBox();
            this.hypopStandaloneLabel = new System.Windows.Forms.Label();
            this.desatDropLabel = new System.Windows.Forms.Label();
            this.desatDropTextbox = new NumericTextBox();
            this.hypopPercentageLabel = new System.Windows.Forms.Label();
            this.apneaPercentageLabel = new System.Windows.Forms.Label();
            this.linkHypToArousalsCheckbox = new System.Windows.Forms.CheckBox();
            this.linkHypToDesatsCheckbox = new System.Windows.Forms.CheckBox();
            this.scoreHyWithoutDesatsCheckbox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // shortestDurTextbox
            // 
            resources.ApplyResources(this.shortestDurTextbox, StringResolver.DecryptString(-1696387421));
            this.shortestDurTextbox.Name = StringResolver.DecryptString(-1696387421);
            this.shortestDurTextbox.Type = NumericType.Double;
            this.shortestDurTextbox.TextChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // shortestDurLabel
            // 
            resources.ApplyResources(this.shortestDurLabel, StringResolver.DecryptString(-1696396659));
            this.shortestDurLabel.Name = StringResolver.DecryptString(-1696396659);
            // 
            // longestDurTextbox
            // 
            resources.ApplyResources(this.longestDurTextbox, StringResolver.DecryptString(-1696387383));
            this.longestDurTextbox.Name = StringResolver.DecryptString(-1696387383);
            this.longestDurTextbox.Type = NumericType.Double;
            this.longestDurTextbox.TextChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // longestDurLabel
            // 
            resources.ApplyResources(this.longestDurLabel, StringResolver.DecryptString(-1696396562));
            this.longestDurLabel.Name = StringResolver.DecryptString(-1696396562);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, StringResolver.DecryptString(-1696396626));
            this.tableLayoutPanel.Controls.Add(this.desatLowestLabel, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.desatLowestTextbox, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.hypopStandaloneTextbox, 1, 9);
            this.tableLayoutPanel.Controls.Add(this.hypopPercentageTextbox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.longestDurTextbox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.apneaPercentageTextbox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.shortestDurTextbox, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.longestDurLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.shortestDurLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.hypopStandaloneLabel, 0, 9);
            this.tableLayoutPanel.Controls.Add(this.desatDropLabel, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.desatDropTextbox, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.hypopPercentageLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.apneaPercentageLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.linkHypToArousalsCheckbox, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.linkHypToDesatsCheckbox, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.scoreHyWithoutDesatsCheckbox, 0, 8);
            this.tableLayoutPanel.Name = StringResolver.DecryptString(-1696396626);
            // 
            // desatLowestLabel
            // 
            resources.ApplyResources(this.desatLowestLabel, StringResolver.DecryptString(-1696387346));
            this.desatLowestLabel.Name = StringResolver.DecryptString(-1696387346);
            // 
            // desatLowestTextbox
            // 
            resources.ApplyResources(this.desatLowestTextbox, StringResolver.DecryptString(-1696387336));
            this.desatLowestTextbox.Name = StringResolver.DecryptString(-1696387336);
            this.desatLowestTextbox.Type = NumericType.Double;
            // 
            // hypopStandaloneTextbox
            // 
            resources.ApplyResources(this.hypopStandaloneTextbox, StringResolver.DecryptString(-1696387299));
            this.hypopStandaloneTextbox.Name = StringResolver.DecryptString(-1696387299);
            this.hypopStandaloneTextbox.Type = NumericType.Double;
            this.hypopStandaloneTextbox.TextChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // hypopPercentageTextbox
            // 
            resources.ApplyResources(this.hypopPercentageTextbox, StringResolver.DecryptString(-1696387265));
            this.hypopPercentageTextbox.Name = StringResolver.DecryptString(-1696387265);
            this.hypopPercentageTextbox.Type = NumericType.Double;
            this.hypopPercentageTextbox.TextChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // apneaPercentageTextbox
            // 
            resources.ApplyResources(this.apneaPercentageTextbox, StringResolver.DecryptString(-1696387260));
            this.apneaPercentageTextbox.Name = StringResolver.DecryptString(-1696387260);
            this.apneaPercentageTextbox.Type = NumericType.Double;
            this.apneaPercentageTextbox.TextChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // hypopStandaloneLabel
            // 
            resources.ApplyResources(this.hypopStandaloneLabel, StringResolver.DecryptString(-1696387218));
            this.hypopStandaloneLabel.Name = StringResolver.DecryptString(-1696387218);
            // 
            // desatDropLabel
            // 
            resources.ApplyResources(this.desatDropLabel, StringResolver.DecryptString(-1696387209));
            this.desatDropLabel.Name = StringResolver.DecryptString(-1696387209);
            // 
            // desatDropTextbox
            // 
            resources.ApplyResources(this.desatDropTextbox, StringResolver.DecryptString(-1696387199));
            this.desatDropTextbox.Name = StringResolver.DecryptString(-1696387199);
            this.desatDropTextbox.Type = NumericType.Double;
            this.desatDropTextbox.TextChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // hypopPercentageLabel
            // 
            resources.ApplyResources(this.hypopPercentageLabel, StringResolver.DecryptString(-1696396720));
            this.hypopPercentageLabel.Name = StringResolver.DecryptString(-1696396720);
            // 
            // apneaPercentageLabel
            // 
            resources.ApplyResources(this.apneaPercentageLabel, StringResolver.DecryptString(-1696396573));
            this.apneaPercentageLabel.Name = StringResolver.DecryptString(-1696396573);
            // 
            // linkHypToArousalsCheckbox
            // 
            resources.ApplyResources(this.linkHypToArousalsCheckbox, StringResolver.DecryptString(-1696387166));
            this.linkHypToArousalsCheckbox.Name = StringResolver.DecryptString(-1696387166);
            this.linkHypToArousalsCheckbox.UseVisualStyleBackColor = true;
            this.linkHypToArousalsCheckbox.CheckedChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // linkHypToDesatsCheckbox
            // 
            resources.ApplyResources(this.linkHypToDesatsCheckbox, StringResolver.DecryptString(-1696387131));
            this.tableLayoutPanel.SetColumnSpan(this.linkHypToDesatsCheckbox, 2);
            this.linkHypToDesatsCheckbox.Name = StringResolver.DecryptString(-1696387131);
            this.linkHypToDesatsCheckbox.UseVisualStyleBackColor = true;
            this.linkHypToDesatsCheckbox.CheckedChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // scoreHyWithoutDesatsCheckbox
            // 
            resources.ApplyResources(this.scoreHyWithoutDesatsCheckbox, StringResolver.DecryptString(-1696387098));
            this.tableLayoutPanel.SetColumnSpan(this.scoreHyWithoutDesatsCheckbox, 2);
            this.scoreHyWithoutDesatsCheckbox.Name = StringResolver.DecryptString(-1696387098);
            this.scoreHyWithoutDesatsCheckbox.UseVisualStyleBackColor = true;
            this.scoreHyWithoutDesatsCheckbox.CheckedChanged += new System.EventHandler(this.ruleValueChanged);
            // 
            // XpneaDetectorPropertyPage
            // 
            resources.ApplyResources(this, StringResolver.DecryptString(-1696396494));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = StringResolver.DecryptString(-1696388090);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ErrorProvider errorProvider;
        private NumericTextBox shortestDurTextbox;
        private System.Windows.Forms.Label shortestDurLabel;
        private NumericTextBox longestDurTextbox;
        private System.Windows.Forms.Label longestDurLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private NumericTextBox hypopPercentageTextbox;
        private NumericTextBox apneaPercentageTextbox;
        private System.Windows.Forms.CheckBox scoreHyWithoutDesatsCheckbox;
        private System.Windows.Forms.Label hypopStandaloneLabel;
        private System.Windows.Forms.Label desatDropLabel;
        private NumericTextBox desatDropTextbox;
        private System.Windows.Forms.Label hypopPercentageLabel;
        private System.Windows.Forms.Label apneaPercentageLabel;
        private System.Windows.Forms.CheckBox linkHypToDesatsCheckbox;
        private NumericTextBox desatLowestTextbox;
        private System.Windows.Forms.Label desatLowestLabel;
        private System.Windows.Forms.CheckBox linkHypToArousalsCheckbox;
        private NumericTextBox hypopStandaloneTextbox;
    }
}
