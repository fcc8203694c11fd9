namespace Lorvitor.DetectorUI.Position
{
    partial class ManualPositionDetectorSettingsPage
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualPositionDetectorSettingsPage));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.supineLowerLabel = new System.Windows.Forms.Label();
            this.proneLower = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.leftLower = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.rightLower = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.UprightLowerTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.proneLowerLabel = new System.Windows.Forms.Label();
            this.leftLowerLabel = new System.Windows.Forms.Label();
            this.rightLowerLabel = new System.Windows.Forms.Label();
            this.uprightLowerLabel = new System.Windows.Forms.Label();
            this.supineHigherLabel = new System.Windows.Forms.Label();
            this.supineLower = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.supineHigher = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.proneHigher = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.leftHigher = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.rightHigher = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.UprightHigherTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.proneHigherLabel = new System.Windows.Forms.Label();
            this.leftHigherLabel = new System.Windows.Forms.Label();
            this.rightHigherLabel = new System.Windows.Forms.Label();
            this.uprightHigherLabel = new System.Windows.Forms.Label();
            this.UprightCheckBox = new System.Windows.Forms.CheckBox();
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
            resources.ApplyResources(this.tableLayoutPanel, StringResolver.Get(650416900));
            this.tableLayoutPanel.Controls.Add(this.supineLowerLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.proneLower, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.leftLower, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.rightLower, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.UprightLowerTextBox, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.proneLowerLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.leftLowerLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.rightLowerLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.uprightLowerLabel, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.supineHigherLabel, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.supineLower, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.supineHigher, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.proneHigher, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.leftHigher, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.rightHigher, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.UprightHigherTextBox, 3, 5);
            this.tableLayoutPanel.Controls.Add(this.proneHigherLabel, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.leftHigherLabel, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.rightHigherLabel, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.uprightHigherLabel, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.UprightCheckBox, 0, 4);
            this.tableLayoutPanel.Name = StringResolver.Get(650416900);
            // 
            // supineLowerLabel
            // 
            resources.ApplyResources(this.supineLowerLabel, StringResolver.Get(650417148));
            this.supineLowerLabel.Name = StringResolver.Get(650417148);
            // 
            // proneLower
            // 
            resources.ApplyResources(this.proneLower, StringResolver.Get(650417121));
            this.proneLower.Name = StringResolver.Get(650417121);
            this.proneLower.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.proneLower.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // leftLower
            // 
            resources.ApplyResources(this.leftLower, StringResolver.Get(650417114));
            this.leftLower.Name = StringResolver.Get(650417114);
            this.leftLower.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.leftLower.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // rightLower
            // 
            resources.ApplyResources(this.rightLower, StringResolver.Get(650417078));
            this.rightLower.Name = StringResolver.Get(650417078);
            this.rightLower.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.rightLower.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // UprightLowerTextBox
            // 
            resources.ApplyResources(this.UprightLowerTextBox, StringResolver.Get(650417059));
            this.UprightLowerTextBox.Name = StringResolver.Get(650417059);
            this.UprightLowerTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.UprightLowerTextBox.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // proneLowerLabel
            // 
            resources.ApplyResources(this.proneLowerLabel, StringResolver.Get(650417050));
            this.proneLowerLabel.Name = StringResolver.Get(650417050);
            // 
            // leftLowerLabel
            // 
            resources.ApplyResources(this.leftLowerLabel, StringResolver.Get(650416968));
            this.leftLowerLabel.Name = StringResolver.Get(650416968);
            // 
            // rightLowerLabel
            // 
            resources.ApplyResources(this.rightLowerLabel, StringResolver.Get(650416978));
            this.rightLowerLabel.Name = StringResolver.Get(650416978);
            // 
            // uprightLowerLabel
            // 
            resources.ApplyResources(this.uprightLowerLabel, StringResolver.Get(650417039));
            this.uprightLowerLabel.Name = StringResolver.Get(650417039);
            // 
            // supineHigherLabel
            // 
            resources.ApplyResources(this.supineHigherLabel, StringResolver.Get(650416967));
            this.supineHigherLabel.Name = StringResolver.Get(650416967);
            // 
            // supineLower
            // 
            resources.ApplyResources(this.supineLower, StringResolver.Get(650416240));
            this.supineLower.Name = StringResolver.Get(650416240);
            this.supineLower.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.supineLower.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // supineHigher
            // 
            resources.ApplyResources(this.supineHigher, StringResolver.Get(650416234));
            this.supineHigher.Name = StringResolver.Get(650416234);
            this.supineHigher.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.supineHigher.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // proneHigher
            // 
            resources.ApplyResources(this.proneHigher, StringResolver.Get(650416197));
            this.proneHigher.Name = StringResolver.Get(650416197);
            this.proneHigher.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.proneHigher.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // leftHigher
            // 
            resources.ApplyResources(this.leftHigher, StringResolver.Get(650416191));
            this.leftHigher.Name = StringResolver.Get(650416191);
            this.leftHigher.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.leftHigher.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // rightHigher
            // 
            resources.ApplyResources(this.rightHigher, StringResolver.Get(650416168));
            this.rightHigher.Name = StringResolver.Get(650416168);
            this.rightHigher.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.rightHigher.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // UprightHigherTextBox
            // 
            resources.ApplyResources(this.UprightHigherTextBox, StringResolver.Get(650416130));
            this.UprightHigherTextBox.Name = StringResolver.Get(650416130);
            this.UprightHigherTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.UprightHigherTextBox.TextChanged += new System.EventHandler(this.InputWindowControl_Changed);
            // 
            // proneHigherLabel
            // 
            resources.ApplyResources(this.proneHigherLabel, StringResolver.Get(650416378));
            this.proneHigherLabel.Name = StringResolver.Get(650416378);
            // 
            // leftHigherLabel
            // 
            resources.ApplyResources(this.leftHigherLabel, StringResolver.Get(650416364));
            this.leftHigherLabel.Name = StringResolver.Get(650416364);
            // 
            // rightHigherLabel
            // 
            resources.ApplyResources(this.rightHigherLabel, StringResolver.Get(650416350));
            this.rightHigherLabel.Name = StringResolver.Get(650416350);
            // 
            // uprightHigherLabel
            // 
            resources.ApplyResources(this.uprightHigherLabel, StringResolver.Get(650416320));
            this.uprightHigherLabel.Name = StringResolver.Get(650416320);
            // 
            // UprightCheckBox
            // 
            resources.ApplyResources(this.UprightCheckBox, StringResolver.Get(650416306));
            this.tableLayoutPanel.SetColumnSpan(this.UprightCheckBox, 4);
            this.UprightCheckBox.Name = StringResolver.Get(650416306);
            this.UprightCheckBox.UseVisualStyleBackColor = true;
            this.UprightCheckBox.CheckedChanged += new System.EventHandler(this.UprightCheckBox_CheckedChanged);
            // 
            // ManualPositionDetectorSettingsPage
            // 
            resources.ApplyResources(this, StringResolver.Get(650416957));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = StringResolver.Get(650416278);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label supineLowerLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox supineLower;
        private BraneRix.UI.Forms.Controls.NumericTextBox proneLower;
        private BraneRix.UI.Forms.Controls.NumericTextBox leftLower;
        private BraneRix.UI.Forms.Controls.NumericTextBox rightLower;
        private BraneRix.UI.Forms.Controls.NumericTextBox UprightLowerTextBox;
        private System.Windows.Forms.Label proneLowerLabel;
        private System.Windows.Forms.Label leftLowerLabel;
        private System.Windows.Forms.Label rightLowerLabel;
        private System.Windows.Forms.Label uprightLowerLabel;
        private System.Windows.Forms.Label supineHigherLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox supineHigher;
        private BraneRix.UI.Forms.Controls.NumericTextBox proneHigher;
        private BraneRix.UI.Forms.Controls.NumericTextBox leftHigher;
        private BraneRix.UI.Forms.Controls.NumericTextBox rightHigher;
        private BraneRix.UI.Forms.Controls.NumericTextBox UprightHigherTextBox;
        private System.Windows.Forms.Label proneHigherLabel;
        private System.Windows.Forms.Label leftHigherLabel;
        private System.Windows.Forms.Label rightHigherLabel;
        private System.Windows.Forms.Label uprightHigherLabel;
        private System.Windows.Forms.CheckBox UprightCheckBox;
    }
}
