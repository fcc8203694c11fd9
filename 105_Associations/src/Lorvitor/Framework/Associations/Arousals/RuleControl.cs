/*
 * Row control for one IMarkerRule: a check box for Enabled, the rule name in bold, and a link
 * label showing the description. A marked span in the description opens a dialog for editing the
 * duration. Edits are kept in the ruleEnabled and duration fields and reach the rule only when
 * Apply is called, so leaving without Apply leaves the rule unchanged. The constructor must set
 * Rule before SetRuleValues, because that method reads it.
 */
using Associations.Core.Models;
using Associations.Core.Rules;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using BraneRix.UI.Forms.Dialogs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using ValueSelection = BraneRix.ComponentModel.ViewModels.ValueSelection;

namespace Lorvitor.Framework.Associations.Arousals
{
    public class RuleControl : UserControl
    {
        /// <summary>
        /// Builds the controls only. Rule stays null, so members that read it need the other
        /// constructor.
        /// </summary>
        public RuleControl()
        {
            InitializeComponent();
        }

        public RuleControl(IMarkerRule rule)
        {
            InitializeComponent();

            SetRule(rule);
            SetRuleValues();

            checkBox1.Checked = rule.Enabled;
            label1.Text = Rule.Name;

            label2.Text = Rule.GetDescription();
            label2.LinkClicked += LinkName_Click;

            // The handler is attached after the initial Checked assignment, so setting up the box
            // does not run it. ruleEnabled has already been set by SetRuleValues.
            checkBox1.CheckedChanged += checkBox_CheckedChanged;

            UpdateLink(label2);

            UpdateEnabled();
        }

        public bool RuleEnabled => checkBox1.Checked;

        public IMarkerRule Rule { get; private set; }

        private void SetRule(IMarkerRule rule)
        {
            Rule = rule;
        }

        public void Apply()
        {
            // Writes the pending edits back to the rule. Only an AssociatedRule carries a
            // duration, so other rules receive just the Enabled state.
            Rule.Enabled = ruleEnabled;

            if (Rule is AssociatedRule assocRule)
                assocRule.Duration = duration;
        }

        private void SetRuleValues()
        {
            ruleEnabled = Rule.Enabled;

            if (Rule is AssociatedRule assocRule)
                duration = assocRule.Duration;
        }

        /// <summary>
        /// Finds the first LinkChar1 and the next LinkChar2 after it. The text from two characters
        /// past the start up to the end marker becomes the link, the markers are removed from the
        /// displayed text, and the inner text is stored in Tag. Worked example: with start 5 and
        /// end 10, the inner text is characters 7 to 9. The displayed text is the first 5
        /// characters, then those 3, then everything after index 10, and the link is added at 5
        /// with length 10 - 5 - 2 = 3. The method always reads label2's text, whatever label it is
        /// given.
        /// </summary>
        private void UpdateLink(LinkLabel labelCtrl)
        {
            string markedText = label2.Text;

            labelCtrl.Links.Clear();
            if (markedText.Contains(Constants.LinkChar1))
            {
                int start = markedText.IndexOf(Constants.LinkChar1);
                int end = markedText.IndexOf(Constants.LinkChar2, start + 1);
                labelCtrl.Links.Add(start, end - start - 2);

                labelCtrl.Text = markedText.Substring(0, start) + markedText.Substring(start + 2, end - (start + 2)) + markedText.Substring(end + 1, markedText.Length - end - 1);
                labelCtrl.Tag = markedText.Substring(start + 2, end - (start + 2));
            }
            else
            {
                // With no marker, an empty link area leaves no part of the text clickable.
                labelCtrl.LinkArea = new LinkArea(0, 0);
            }
        }

        private void LinkName_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Tag holds the current linked text, which the dialog uses as its starting value. The
            // dialog accepts only positive float input.
            var selection = new ValueSelection((string) label2.Tag, Validators.PositiveFloat, Converters.Float);
            ShowValueSelection(Rule.GetRuleSettings().UID, selection, Strings.SelectDuration,
                Strings.DurationInSeconds, MethodArgument.ArgType.PositiveValue);
        }

        private void ShowValueSelection(string id, ValueSelection selection, string title, string description,
            MethodArgument.ArgType argType)
        {
            var dialog = new ValueSelectionDialog() {StartPosition = FormStartPosition.CenterParent};
            dialog.Initialize(selection, title, description);
            selection.Applied += (sender, e) =>
            {
                // The chosen value is taken as seconds. The description is rebuilt from the rule's
                // template, and UpdateLink then strips the markers again, so the template must
                // carry them. For example, 2.5 becomes a 2.5 s TimeSpan and 2.5 is formatted into
                // the template.
                duration = TimeSpan.FromSeconds((double) e.Data);
                label2.Text = string.Format(Rule.DescriptionTemplate, duration.TotalSeconds);
                UpdateLink(label2);
            };
            selection.RequestClose += (sender, e) =>
            {
                dialog.Close();
            };
            dialog.ShowDialog();
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only the pending state changes here; the rule itself waits for Apply.
            ruleEnabled = checkBox1.Checked;
            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            // Disabling the link label also stops duration edits while the rule is unchecked.
            if (checkBox1.Checked)
            {
                ForeColor = Color.Black;
                label2.Enabled = true;
            }
            else
            {
                ForeColor = Color.Gray;
                label2.Enabled = false;
            }
        }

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
            checkBox1 = new CheckBox();
            label1 = new Label();
            label2 = new LinkLabel();
            SuspendLayout();
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(7, 9);
            checkBox1.Name = "checkBox";
            checkBox1.Size = new Size(15, 14);
            checkBox1.TabIndex = 0;
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new Point(26, 4);
            label1.Name = "nameLabel";
            label1.Size = new Size(107, 20);
            label1.TabIndex = 1;
            label1.Text = "Rule name";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label2.Location = new Point(30, 30);
            label2.Name = "descriptionLink";
            label2.Size = new Size(494, 38);
            label2.TabIndex = 2;
            label2.Text = "Rule description";
            // 
            // RuleControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(checkBox1);
            Name = "RuleControl";
            Size = new Size(527, 68);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Pending values, loaded from the rule by SetRuleValues and written back by Apply.
        /// </summary>
        private bool ruleEnabled;
        private TimeSpan duration;
        private IContainer components = null;
        private CheckBox checkBox1;
        private Label label1;
        private LinkLabel label2;
    }
}
