/*
 * User control made of a check box, a bold title label and a description label. The constructor
 * sets the initial check state. Each later change raises CheckChanged with the new state and then
 * greys out the text when the box is cleared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.SystemUtilities;

namespace Lorvitor.Framework.Associations.Arousals
{
    public class EnableButton : UserControl
    {
        public EnableButton(bool enabled)
        {
            InitializeComponent();

            // The CheckedChanged handler is already attached in InitializeComponent, so passing
            // true runs it here, before any caller can have set CheckChanged.
            checkBox.Checked = enabled;

            UpdateButton();
        }

        /// <summary>
        /// A public delegate field rather than an event, so callers can assign it as well as add to
        /// it.
        /// </summary>
        public EventHandler<EventArgs<bool>> CheckChanged;

        private IContainer components = null;
        private CheckBox checkBox;
        private Label titleLabel;
        private Label descriptionLabel;

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckChanged?.Invoke(this, new EventArgs<bool>(checkBox.Checked));
            UpdateButton();
        }

        private void UpdateButton()
        {
            ForeColor = checkBox.Checked ? Color.Black : Color.Gray;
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
            checkBox = new CheckBox();
            titleLabel = new Label();
            descriptionLabel = new Label();
            SuspendLayout();
            // 
            // checkBox
            // 
            checkBox.AutoSize = true;
            checkBox.Location = new Point(7, 9);
            checkBox.Name = "checkBox";
            checkBox.Size = new Size(15, 14);
            checkBox.TabIndex = 1;
            checkBox.UseVisualStyleBackColor = true;
            checkBox.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // titleLabel
            // 
            titleLabel.AutoSize = true;
            titleLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new Point(28, 6);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(188, 20);
            titleLabel.TabIndex = 2;
            titleLabel.Text = "Title";
            // 
            // descriptionLabel
            // 
            descriptionLabel.AutoSize = true;
            descriptionLabel.Location = new Point(32, 30);
            descriptionLabel.MaximumSize = new Size(516, 51);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new Size(363, 26);
            descriptionLabel.TabIndex = 3;
            descriptionLabel.Text = "Description";
            // 
            // EnableButton
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(descriptionLabel);
            Controls.Add(titleLabel);
            Controls.Add(checkBox);
            Name = "EnableButton";
            Size = new Size(541, 65);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
