/*
 * Plugs an IPAP/EPAP pressure tool view into a signal sheet. CreateUI builds the control for a
 * sheet and stores it, Control exposes that instance, and OwnerSheetChanged forwards the current
 * OwnerSheet to it. Before CreateUI, Control is null and sheet changes have no effect.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.Events;
using Lorvitor.Services;
using Lorvitor.Setting;
using System;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
    public sealed class PapPressureToolViewPlugin : ToolViewPlugin
    {
        private PapPressureToolViewControl _control = null;

        public override string ID
        {
            get
            {
                return "TelmeTec.PapPressureView";
            }
        }

        public override string Name
        {
            get
            {
                // The display name is joined from three localized strings in the form
                // "<IPAP>/<EPAP> <pressure label>", so it follows the current string resources.
                return Strings.IPAP + "/" + Strings.EPAP + " " + Strings.Label_Pressure;
            }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// The clone starts without a control or Properties; only a later CreateUI call on it gives
        /// it a UI.
        /// </summary>
        public override object Clone()
        {
            return new PapPressureToolViewPlugin();
        }

        public override Control Control
        {
            get { return _control; }
        }

        public override Control CreateUI(ISignalSheet sheet)
        {
            // Replacing the field means only the most recently created control is kept in step
            // with OwnerSheet.
            _control = new PapPressureToolViewControl(sheet);
            return _control;
        }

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
