/*
 * Plugs a manual titration tool view into a signal sheet. CreateUI builds the view control for a
 * given sheet and keeps it, Control returns that same instance, and OwnerSheetChanged passes the
 * new OwnerSheet to it. Until CreateUI runs, Control returns null and sheet changes are ignored.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
    public class ManualTitrationViewPlugin : ToolViewPlugin
    {
        private ManualTitrationToolViewControl _control = null;
        public override Control Control
        {
            get { return _control; }
        }

        public override string ID
        {
            get
            {
                return "TelmeTec.ManualTitrationView";
            }
        }

        public override string Name
        {
            get
            {
                return Strings.ManualTitration;
            }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Returns a new, empty plugin: the stored control and Properties are not carried over, so
        /// the copy has no UI until its own CreateUI call.
        /// </summary>
        public override object Clone()
        {
            return new ManualTitrationViewPlugin();
        }

        public override Control CreateUI(ISignalSheet sheet)
        {
            // Each call replaces the stored control, so an earlier control no longer receives
            // OwnerSheetChanged updates.
            _control = new ManualTitrationToolViewControl(sheet);
            return _control;
        }

        /// <summary>
        /// A plain stored value with no parsing; nothing in this class reads it.
        /// </summary>
        public override PropertyBag Properties { get; set; }

        protected override void OwnerSheetChanged()
        {
            if (_control != null)
            {
                _control.SetSignalSheet(OwnerSheet);
            }
        }
    }
}
