/*
 * Provides an impedance view as a tool-view plugin for a signal sheet. CreateUI builds an
 * ImpedanceViewControl bound to the given sheet and keeps it, so Control returns it afterward and
 * OwnerSheetChanged can rebind it to a new owner sheet. Before CreateUI runs, Control is null and
 * sheet changes are ignored.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;

using Lorvitor.MedicalSheetsMetaData;
using Lorvitor.Signals;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Controls.Viewing;
using Lorvitor.CommonStrings;

namespace BraneRix.PelmeRel.ToolViews
{
	public class SleepHeadPlugin : ToolViewPlugin
	{
        /// <summary>
        /// Set only by CreateUI, and each call replaces the previous control.
        /// </summary>
        private ImpedanceViewControl _control;

        public override System.Windows.Forms.Control Control
        {
            get
            {
                return _control;
            }
        }

		#region ISheetViewPlugin members
		public override object Clone()
		{
			// The clone starts without a control, so its UI must be created separately.
			return new SleepHeadPlugin();
		}

        public override PropertyBag Properties
        {
            get
            {
                // Each read yields a new empty bag and the setter discards its value, so no
                // settings persist.
                return new PropertyBag();
            }
            set
            {
            }
        }

		public override string Name
		{
			get
            {
                return Strings.ImpedanceView;
            }
		}

		public override string ID
		{
			get
            {
				return "BraneRix.RealtimeImpedanceCheck";
            }
		}


		public override bool CanMaximize
		{
			get
			{
				return true;
			}
		}

		public override Control CreateUI(ISignalSheet sheet)
		{
            _control = new ImpedanceViewControl();
            _control.Text = this.Name;
            _control.Initialize(sheet);
            return _control;
		}

		public override Version Version
		{
			get
			{
				return new Version(1,0,0);
			}
		}
		#endregion

        protected override void OwnerSheetChanged()
        {
            // Skips the rebind when the owner sheet changes before any UI exists.
            if (_control != null)
            {
                _control.SetSignalSheet(this.OwnerSheet);
            }
        }
	}
}
