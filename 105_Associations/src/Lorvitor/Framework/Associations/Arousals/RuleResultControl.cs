/*
 * Row control that shows a rule's name in bold beside a result text. Both properties read and
 * write the labels directly, so the control holds no state of its own.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace Lorvitor.Framework.Associations.Arousals
{
    public class RuleResultControl : UserControl
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;

        public RuleResultControl()
        {
            InitializeComponent();
        }

        public string RuleName
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        /// <summary>
        /// Setting this replaces the result label's text. The label auto-sizes and starts at a
        /// fixed horizontal offset.
        /// </summary>
        public string RuleResult
        {
            get { return label2.Text; }
            set { label2.Text = value; }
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
            label1 = new Label();
            label2 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new Point(7, 7);
            label1.Name = "ruleNameLabel";
            label1.Size = new Size(107, 20);
            label1.TabIndex = 0;
            label1.Text = "Rule name";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(250, 12);
            label2.Name = "resultLabel";
            label2.Size = new Size(76, 13);
            label2.TabIndex = 1;
            label2.Text = "Result";
            // 
            // RuleResultControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label2);
            Controls.Add(label1);
            Name = "RuleResultControl";
            Size = new Size(399, 36);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
