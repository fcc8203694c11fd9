/*
 * Wraps a single sleep head control that fills this control, and forwards the signal sheet to it.
 * Initialize passes fixed flags on the first call, and SetSignalSheet later swaps the sheet.
 */
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.PelmeRel.ToolViews
{
    public class ImpedanceViewControl : UserControl
    {
        private IContainer components;
        private SleepHeadControl _sleepHeadControl;

        public ImpedanceViewControl()
        {
            InitializeComponent();
        }

        public void Initialize(ISignalSheet sheet)
        {
            _sleepHeadControl.Initialize(sheet, true, false);
        }

        public void SetSignalSheet(ISignalSheet signalSheet)
        {
            _sleepHeadControl.SetSignalSheet(signalSheet);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the head control to fill the whole 248 by 107 area, with a white background.
        /// </summary>
        private void InitializeComponent()
        {
            _sleepHeadControl = new SleepHeadControl();
            SuspendLayout();

            // _sleepHeadControl
            _sleepHeadControl.BackColor = Color.White;
            _sleepHeadControl.Dock = DockStyle.Fill;
            _sleepHeadControl.Location = new Point(0, 0);
            _sleepHeadControl.Name = "_sleepHeadControl";
            _sleepHeadControl.Size = new Size(248, 107);
            _sleepHeadControl.TabIndex = 0;

            // ImpedanceViewControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(_sleepHeadControl);
            Name = "ImpedanceViewControl";
            Size = new Size(248, 107);
            ResumeLayout(false);
        }
    }
}
