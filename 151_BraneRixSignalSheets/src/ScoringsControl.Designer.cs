namespace BraneRix.SignalSheets {
    using System.Windows.Forms;
    using BraneRix.SignalSheets.Controls;

    partial class ScoringsControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoringsControl));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._activeScoring = new BraneRix.SignalSheets.ScoringInfoControl();
            this._selectScoringsControl = new BraneRix.SignalSheets.ScoringGroupSelectionControl();
            this._actions = new BraneRix.SignalSheets.Controls.ScoringActions();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Stretch = true;
            // 
            // _activeScoring
            // 
            resources.ApplyResources(this._activeScoring, "_activeScoring");
            this._activeScoring.Name = "_activeScoring";
            // 
            // _selectScoringsControl
            // 
            resources.ApplyResources(this._selectScoringsControl, "_selectScoringsControl");
            this._selectScoringsControl.Name = "_selectScoringsControl";
            // 
            // _actions
            // 
            resources.ApplyResources(this._actions, "_actions");
            this._actions.Name = "_actions";
            // 
            // ScoringsControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._activeScoring);
            this.Controls.Add(this._selectScoringsControl);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this._actions);
            this.Name = "ScoringsControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.OnScoringSelectionControlLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private delegate void UpdateControlsCallback();
        private ScoringInfoControl _activeScoring;
        private ScoringGroupSelectionControl _selectScoringsControl;
        private ToolStrip toolStrip1;
        private ScoringActions _actions;
    }
}
