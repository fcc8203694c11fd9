/*
 * Rewrites sleep-scoring markers in place and provides a dialog for naming and placing the
 * resulting data derivative. RodentScoring2RulesEngine walks the marker list once, giving every
 * registered rule each index in turn and then calling Finish on each rule so runs that reach the
 * end of the list are handled. The rules keep state between calls and replace markers rather than
 * editing them. Changes made by one rule are seen by later rules at the same index and by rules at
 * later indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.RodentDetectors
{
    public abstract class RodentScoring2Rule
    {
        /// <summary>
        /// Called with ascending consecutive indices from 0; implementations may overwrite any list
        /// entry, not only startIndex.
        /// </summary>
        public abstract void ApplyRule(List<Marker> markers, int startIndex);
        public abstract void Finish(List<Marker> markers);
    }

    /// <summary>
    /// Relabels runs of two or more consecutive Artifact markers as ActiveWake; a lone artifact is
    /// kept.
    /// </summary>
    public class RodentScoring2RuleArtifactsToWake : RodentScoring2Rule
    {
        /// <summary>
        /// Length of the current artifact run; zero means no run is open.
        /// </summary>
        private int artifactsCount;
        private int artifactsStartIndex;

        public RodentScoring2RuleArtifactsToWake() {}

        public override void ApplyRule(List<Marker> markers, int startIndex)
        {
            Marker curMarker = markers[startIndex];
            // Example: types W,A,A,A,S give start 1 and count 3; at index 4 the run closes and
            // entries 1 to 3 become ActiveWake.
            if (curMarker.Key.Type.CompareTo(FullTypes.Sleep.Artifact) == 0)
            {
                if (artifactsCount == 0)
                {
                    artifactsStartIndex = startIndex;
                }
                ++artifactsCount;
            }
            else
            {
                // A non-artifact marker closes the open run, so it is rewritten before the counter
                // resets.
                FixArtifacts(markers);
                artifactsCount = 0;
            }
        }

        /// <summary>
        /// Each marker is replaced by a new one that keeps the original Period.
        /// </summary>
        private void FixArtifacts(List<Marker> markers)
        {
            if (artifactsCount > 1)
            {
                for (int i = 0; i < artifactsCount; ++i)
                {
                    Marker artMarker = markers[artifactsStartIndex + i];
                    markers[artifactsStartIndex + i] = new Marker(artMarker.Period, FullTypes.Sleep.ActiveWake);
                }
            }
        }

        /// <summary>
        /// Closes a run that lasts to the last marker, which no later ApplyRule call would end.
        /// </summary>
        public override void Finish(List<Marker> markers)
        {
            FixArtifacts(markers);
        }
    }

    /// <summary>
    /// When the markers starting at an index match the pattern exactly, every entry of type
    /// changeFrom inside that window becomes changeTo.
    /// </summary>
    public class RodentScoring2RulePattern : RodentScoring2Rule
    {
        private MarkerType[]    pattern;
        private MarkerType      changeFrom, changeTo;

        public RodentScoring2RulePattern(MarkerType[] pattern, MarkerType changeFrom, MarkerType changeTo)
        {
            this.pattern = pattern;
            this.changeFrom = changeFrom;
            this.changeTo = changeTo;
        }

        public override void ApplyRule(List<Marker> markers, int startIndex)
        {
            // The whole window must lie inside the list; a match may end on the last marker.
            if (startIndex + pattern.Length > markers.Count)
            {
                return;
            }

            int i, j;
            bool isPatternPresent = true;
            for (i = 0; i < pattern.Length; ++i)
            {
                Marker curMarker = markers[startIndex + i];
                // Comparison stops at the first mismatch; with an empty pattern the flag stays
                // true and nothing changes.
                isPatternPresent &= (curMarker.Key.Type.CompareTo(pattern[i]) == 0);
                if (!isPatternPresent)
                {
                    break;
                }
            }
            if (isPatternPresent)
            {
                // Example: pattern X,Y,X with changeFrom Y and changeTo X turns the middle Y into
                // X. Other pattern entries are left alone.
                for (j = 0; j < pattern.Length; ++j)
                {
                    Marker curMarker = markers[startIndex + j];
                    if (curMarker.Key.Type.CompareTo(changeFrom) == 0)
                    {
                        markers[startIndex + j] = new Marker(curMarker.Period, changeTo);
                    }
                }
            }
        }

        public override void Finish(List<Marker> markers) {}
    }

    public class RodentScoring2RulesEngine
    {
        private List<RodentScoring2Rule> rules = new List<RodentScoring2Rule>();

        public RodentScoring2RulesEngine() {}
        public void AddRule(RodentScoring2Rule rule)
        {
            rules.Add(rule);
        }

        /// <summary>
        /// Rules run in the order they were added, so an earlier rule's rewrites decide what later
        /// rules match.
        /// </summary>
        public void ProcessMarkers(List<Marker> markers)
        {
            for (int i = 0; i < markers.Count; ++i)
            {
                foreach (RodentScoring2Rule rule in rules)
                {
                    rule.ApplyRule(markers, i);
                }
            }
            foreach (RodentScoring2Rule rule in rules)
            {
                rule.Finish(markers);
            }
        }
    }
}

namespace BraneRix.RodentDetectors
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using ComponentModel;

    /// <summary>
    /// <see cref="Form"/> asking for the name of a sleep data derivative and how to save it.
    /// </summary>
    public partial class RodentScoring2SaveAsDialog : Form
    {
        public RodentScoring2SaveAsDialog()
            : base()
        {
            InitializeComponent();
            // The three radio buttons share the form as their container, so they are mutually
            // exclusive and one is always selected from the start.
            this.scoring2RadioButton.Checked = true;
        }

        public string ProtocolName
        {
            get { return this.saveAsTextBox.Text; }
        }

        /// <summary>
        /// True when the "local" option is chosen. It reads the button named
        /// saveOutsideRadioButton.
        /// </summary>
        public bool SaveLocal
        {
            get { return this.saveOutsideRadioButton.Checked; }
        }

        public bool SavePerID
        {
            get { return this.perAnimalRadioButton.Checked; }
        }

        /// <summary>
        /// Wired to the name box's TextChanged. OK stays disabled while the name is empty; a name
        /// of only spaces still enables it.
        /// </summary>
        private void TextChanged(object sender, EventArgs e)
        {
            this.okButton.Enabled = !string.IsNullOrEmpty(this.saveAsTextBox.Text);
        }
    }
}

namespace BraneRix.RodentDetectors
{
    partial class RodentScoring2SaveAsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.FlowLayoutPanel okCancelButtonsLayout;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label saveAsLabel;
        private System.Windows.Forms.TextBox saveAsTextBox;
        private System.Windows.Forms.RadioButton scoring2RadioButton;
        private System.Windows.Forms.RadioButton saveOutsideRadioButton;
        private System.Windows.Forms.RadioButton perAnimalRadioButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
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
            this.okCancelButtonsLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.saveAsLabel = new System.Windows.Forms.Label();
            this.saveAsTextBox = new System.Windows.Forms.TextBox();
            this.scoring2RadioButton = new System.Windows.Forms.RadioButton();
            this.saveOutsideRadioButton = new System.Windows.Forms.RadioButton();
            this.perAnimalRadioButton = new System.Windows.Forms.RadioButton();
            this.okCancelButtonsLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // okCancelButtonsLayout
            // 
            this.okCancelButtonsLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.okCancelButtonsLayout.Controls.Add(this.cancelButton);
            this.okCancelButtonsLayout.Controls.Add(this.okButton);
            this.okCancelButtonsLayout.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.okCancelButtonsLayout.Location = new System.Drawing.Point(9, 164);
            this.okCancelButtonsLayout.Margin = new System.Windows.Forms.Padding(0);
            this.okCancelButtonsLayout.Name = "okCancelButtonsLayout";
            this.okCancelButtonsLayout.Size = new System.Drawing.Size(368, 26);
            this.okCancelButtonsLayout.TabIndex = 5;
            // 
            // cancelButton
            // 
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(293, 0);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.AutoSize = true;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(212, 0);
            this.okButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "Create";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // saveAsLabel
            // 
            this.saveAsLabel.AutoSize = true;
            this.saveAsLabel.Location = new System.Drawing.Point(13, 13);
            this.saveAsLabel.Name = "saveAsLabel";
            this.saveAsLabel.Size = new System.Drawing.Size(80, 13);
            this.saveAsLabel.TabIndex = 0;
            this.saveAsLabel.Text = "Save Sleep Data Derivative as:";
            // 
            // saveAsTextBox
            // 
            this.saveAsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsTextBox.Location = new System.Drawing.Point(16, 30);
            this.saveAsTextBox.Name = "saveAsTextBox";
            this.saveAsTextBox.Size = new System.Drawing.Size(358, 20);
            this.saveAsTextBox.TabIndex = 1;
            this.saveAsTextBox.TextChanged += new System.EventHandler(this.TextChanged);
            // 
            // scoring2RadioButton
            // 
            this.scoring2RadioButton.AutoSize = true;
            this.scoring2RadioButton.Location = new System.Drawing.Point(27, 66);
            this.scoring2RadioButton.Name = "scoring2RadioButton";
            this.scoring2RadioButton.Size = new System.Drawing.Size(189, 17);
            this.scoring2RadioButton.TabIndex = 2;
            this.scoring2RadioButton.TabStop = true;
            this.scoring2RadioButton.Text = "Save as Scoring 2.0 enabled protocol data derivative";
            this.scoring2RadioButton.UseVisualStyleBackColor = true;
            // 
            // saveOutsideRadioButton
            // 
            this.saveOutsideRadioButton.AutoSize = true;
            this.saveOutsideRadioButton.Location = new System.Drawing.Point(27, 89);
            this.saveOutsideRadioButton.Name = "saveOutsideRadioButton";
            this.saveOutsideRadioButton.Size = new System.Drawing.Size(232, 17);
            this.saveOutsideRadioButton.TabIndex = 3;
            this.saveOutsideRadioButton.TabStop = true;
            this.saveOutsideRadioButton.Text = "Save as local sleep data derivative";
            this.saveOutsideRadioButton.UseVisualStyleBackColor = true;
            // 
            // perAnimalRadioButton
            // 
            this.perAnimalRadioButton.AutoSize = true;
            this.perAnimalRadioButton.Location = new System.Drawing.Point(27, 112);
            this.perAnimalRadioButton.Name = "perAnimalRadioButton";
            this.perAnimalRadioButton.Size = new System.Drawing.Size(327, 17);
            this.perAnimalRadioButton.TabIndex = 4;
            this.perAnimalRadioButton.TabStop = true;
            this.perAnimalRadioButton.Text = "Save as sleep data derivative animal download";
            this.perAnimalRadioButton.UseVisualStyleBackColor = true;
            // 
            // Scoring2SaveAsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(386, 202);
            this.Controls.Add(this.perAnimalRadioButton);
            this.Controls.Add(this.saveOutsideRadioButton);
            this.Controls.Add(this.scoring2RadioButton);
            this.Controls.Add(this.saveAsTextBox);
            this.Controls.Add(this.saveAsLabel);
            this.Controls.Add(this.okCancelButtonsLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Scoring2SaveAsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Sleep Data Derivative";
            this.okCancelButtonsLayout.ResumeLayout(false);
            this.okCancelButtonsLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
