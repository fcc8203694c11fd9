namespace BraneRix.PSGDetectors
{
    partial class ManualPositionDetectorSettingsPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualPositionDetectorSettingsPage));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.supineLowLabel = new System.Windows.Forms.Label();
            this.proneLowValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.leftLowValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.rightLowValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.uprightLowValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.proneLowLabel = new System.Windows.Forms.Label();
            this.leftLowLabel = new System.Windows.Forms.Label();
            this.rightLowLabel = new System.Windows.Forms.Label();
            this.uprightLowLabel = new System.Windows.Forms.Label();
            this.supineHighLabel = new System.Windows.Forms.Label();
            this.supineLowValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.supineHighValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.proneHighValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.leftHighValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.rightHighValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.uprightHighValueTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.proneHighLabel = new System.Windows.Forms.Label();
            this.leftHighLabel = new System.Windows.Forms.Label();
            this.rightHighLabel = new System.Windows.Forms.Label();
            this.uprightHighLabel = new System.Windows.Forms.Label();
            this.scoreUprightCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.supineLowLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.proneLowValueTextBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.leftLowValueTextBox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.rightLowValueTextBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.uprightLowValueTextBox, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.proneLowLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.leftLowLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.rightLowLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.uprightLowLabel, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.supineHighLabel, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.supineLowValueTextBox, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.supineHighValueTextBox, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.proneHighValueTextBox, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.leftHighValueTextBox, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.rightHighValueTextBox, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.uprightHighValueTextBox, 3, 5);
            this.tableLayoutPanel.Controls.Add(this.proneHighLabel, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.leftHighLabel, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.rightHighLabel, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.uprightHighLabel, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.scoreUprightCheckBox, 0, 4);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // supineLowLabel
            // 
            resources.ApplyResources(this.supineLowLabel, "supineLowLabel");
            this.supineLowLabel.Name = "supineLowLabel";
            // 
            // proneLowValueTextBox
            // 
            resources.ApplyResources(this.proneLowValueTextBox, "proneLowValueTextBox");
            this.proneLowValueTextBox.Name = "proneLowValueTextBox";
            this.proneLowValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.proneLowValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // leftLowValueTextBox
            // 
            resources.ApplyResources(this.leftLowValueTextBox, "leftLowValueTextBox");
            this.leftLowValueTextBox.Name = "leftLowValueTextBox";
            this.leftLowValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.leftLowValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // rightLowValueTextBox
            // 
            resources.ApplyResources(this.rightLowValueTextBox, "rightLowValueTextBox");
            this.rightLowValueTextBox.Name = "rightLowValueTextBox";
            this.rightLowValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.rightLowValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // uprightLowValueTextBox
            // 
            resources.ApplyResources(this.uprightLowValueTextBox, "uprightLowValueTextBox");
            this.uprightLowValueTextBox.Name = "uprightLowValueTextBox";
            this.uprightLowValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.uprightLowValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // proneLowLabel
            // 
            resources.ApplyResources(this.proneLowLabel, "proneLowLabel");
            this.proneLowLabel.Name = "proneLowLabel";
            // 
            // leftLowLabel
            // 
            resources.ApplyResources(this.leftLowLabel, "leftLowLabel");
            this.leftLowLabel.Name = "leftLowLabel";
            // 
            // rightLowLabel
            // 
            resources.ApplyResources(this.rightLowLabel, "rightLowLabel");
            this.rightLowLabel.Name = "rightLowLabel";
            // 
            // uprightLowLabel
            // 
            resources.ApplyResources(this.uprightLowLabel, "uprightLowLabel");
            this.uprightLowLabel.Name = "uprightLowLabel";
            // 
            // supineHighLabel
            // 
            resources.ApplyResources(this.supineHighLabel, "supineHighLabel");
            this.supineHighLabel.Name = "supineHighLabel";
            // 
            // supineLowValueTextBox
            // 
            resources.ApplyResources(this.supineLowValueTextBox, "supineLowValueTextBox");
            this.supineLowValueTextBox.Name = "supineLowValueTextBox";
            this.supineLowValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.supineLowValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // supineHighValueTextBox
            // 
            resources.ApplyResources(this.supineHighValueTextBox, "supineHighValueTextBox");
            this.supineHighValueTextBox.Name = "supineHighValueTextBox";
            this.supineHighValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.supineHighValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // proneHighValueTextBox
            // 
            resources.ApplyResources(this.proneHighValueTextBox, "proneHighValueTextBox");
            this.proneHighValueTextBox.Name = "proneHighValueTextBox";
            this.proneHighValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.proneHighValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // leftHighValueTextBox
            // 
            resources.ApplyResources(this.leftHighValueTextBox, "leftHighValueTextBox");
            this.leftHighValueTextBox.Name = "leftHighValueTextBox";
            this.leftHighValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.leftHighValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // rightHighValueTextBox
            // 
            resources.ApplyResources(this.rightHighValueTextBox, "rightHighValueTextBox");
            this.rightHighValueTextBox.Name = "rightHighValueTextBox";
            this.rightHighValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.rightHighValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // uprightHighValueTextBox
            // 
            resources.ApplyResources(this.uprightHighValueTextBox, "uprightHighValueTextBox");
            this.uprightHighValueTextBox.Name = "uprightHighValueTextBox";
            this.uprightHighValueTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.uprightHighValueTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // proneHighLabel
            // 
            resources.ApplyResources(this.proneHighLabel, "proneHighLabel");
            this.proneHighLabel.Name = "proneHighLabel";
            // 
            // leftHighLabel
            // 
            resources.ApplyResources(this.leftHighLabel, "leftHighLabel");
            this.leftHighLabel.Name = "leftHighLabel";
            // 
            // rightHighLabel
            // 
            resources.ApplyResources(this.rightHighLabel, "rightHighLabel");
            this.rightHighLabel.Name = "rightHighLabel";
            // 
            // uprightHighLabel
            // 
            resources.ApplyResources(this.uprightHighLabel, "uprightHighLabel");
            this.uprightHighLabel.Name = "uprightHighLabel";
            // 
            // scoreUprightCheckBox
            // 
            resources.ApplyResources(this.scoreUprightCheckBox, "scoreUprightCheckBox");
            this.tableLayoutPanel.SetColumnSpan(this.scoreUprightCheckBox, 4);
            this.scoreUprightCheckBox.Name = "scoreUprightCheckBox";
            this.scoreUprightCheckBox.UseVisualStyleBackColor = true;
            this.scoreUprightCheckBox.CheckedChanged += new System.EventHandler(this.ScoreUpright_Changed);
            // 
            // ManualPositionDetectorSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ManualPositionDetectorSettingsPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label supineLowLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox supineLowValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox proneLowValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox leftLowValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox rightLowValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox uprightLowValueTextBox;
        private System.Windows.Forms.Label proneLowLabel;
        private System.Windows.Forms.Label leftLowLabel;
        private System.Windows.Forms.Label rightLowLabel;
        private System.Windows.Forms.Label uprightLowLabel;
        private System.Windows.Forms.Label supineHighLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox supineHighValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox proneHighValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox leftHighValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox rightHighValueTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox uprightHighValueTextBox;
        private System.Windows.Forms.Label proneHighLabel;
        private System.Windows.Forms.Label leftHighLabel;
        private System.Windows.Forms.Label rightHighLabel;
        private System.Windows.Forms.Label uprightHighLabel;
        private System.Windows.Forms.CheckBox scoreUprightCheckBox;
    }
}
