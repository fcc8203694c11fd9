/*
 * Keeps the message loop running while any of several top-level windows is open. Forms are
 * registered with AddTopLevelForm. MainForm follows the most recently activated form and falls
 * back to the first remaining form when the main form closes. The base main-form-closed handling,
 * which ends the loop, runs only when fewer than two forms are registered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;

namespace BraneRix.Viewer
{
	public class MultiSdiApplicationContext : ApplicationContext
	{
		static ILog _logger = LogManager.GetLogger(typeof(MultiSdiApplicationContext));
		/// <summary>
		/// Registration order matters: index 0 becomes MainForm when the current main form closes.
		/// </summary>
		List<Form> _topLevelForms = new List<Form>();

		public MultiSdiApplicationContext()
		{
			_logger.Info("Ctor");
		}

		public void AddTopLevelForm(Form form)
		{
			_logger.InfoFormat("Add toplevel form {0}", form.Name);
			// A form that is already registered is ignored, so its handlers are never attached
			// twice.
			if (_topLevelForms.Contains(form))
				return;

			_topLevelForms.Add(form);
			form.Activated += new EventHandler(Form_Activated);
			form.Closed += new EventHandler(Form_Closed);

			// The first form registered becomes MainForm at once, so the context has a main form
			// before any form is activated.
			if (_topLevelForms.Count == 1)
				MainForm = form;
		}

		void Form_Activated(object sender, EventArgs e)
		{
			MainForm = (Form)sender;
		}

		void Form_Closed(object sender, EventArgs e)
		{
			Form form = sender as Form;
			_topLevelForms.Remove(form);
			// A new delegate instance still removes the earlier one, because delegates compare
			// equal by target and method.
			form.Activated -= new EventHandler(Form_Activated);
			form.Closed -= new EventHandler(Form_Closed);

			// If the list is now empty, MainForm is left pointing at the closed form.
			if (form == MainForm && _topLevelForms.Count > 0)
				MainForm = (Form)_topLevelForms[0];
		}

		protected override void OnMainFormClosed(object sender, EventArgs e)
		{
			// With two or more forms registered, closing the main form does not end the thread.
			if (_topLevelForms.Count < 2)
			{
				base.OnMainFormClosed(sender, e);
			}
		}

		protected override void ExitThreadCore()
		{
			base.ExitThreadCore();
		}

		public Form[] TopLevelForms
		{
			get
			{
				_logger.InfoFormat("Get top level forms");
				// Returns a copied array, so callers can iterate it while forms close and change
				// the list.
				return _topLevelForms.ToArray();
			}
		}
	}
}
