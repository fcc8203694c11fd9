/*
 * Dialog hosting a SleepHeadControl that is set up from the workspace on load, with a light grey
 * line drawn one pixel below it. Closing first asks an impedance-capable device to stop its check,
 * ignoring any error, then returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.Devices.AlsaVia
{
	public partial class SleepHeadForm : Form
	{
		private IDevice _device;
		private IWorkspace _workspace;

		public SleepHeadForm(IDevice device, IWorkspace workspace) {
			_device = device;
			_workspace = workspace;
			InitializeComponent();
			// Repaints the whole form on resize so the separator line spans the new width.
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		protected override void OnLoad(EventArgs e) {
			_headPanel.Initialize(_workspace, false, true);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			e.Graphics.DrawLine(Pens.LightGray, 0, _headPanel.Bottom + 1, Width, _headPanel.Bottom + 1);
		}

		private void _closeButton_Click(object sender, EventArgs e) {
			try {
				// Errors here are swallowed so the form still closes.
				var impedanceDevice = _device as IImpedanceCheckDevice;
				if (impedanceDevice != null)
					impedanceDevice.StopImpedanceCheck();
			}
			catch { }

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
