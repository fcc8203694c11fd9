/*
 * A menu strip based on MenuStripEx that adds no items of its own. Its components container is
 * created in InitializeComponent and disposed in Dispose.
 */
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.DataEngine;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
	public class AppMenu : BraneRix.UI.Forms.MenuStripEx
	{
		private System.ComponentModel.IContainer components;

		public AppMenu()
		{
			InitializeComponent();
		}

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
		}
	}
}
