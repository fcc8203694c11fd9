/*
 * Describes the set-pressure tool view to the host: CreateUI builds a SetPressureControl for a
 * signal sheet and keeps it, Control hands back that stored instance, and a change of owner sheet
 * rebinds it.
 */
using Lorvitor.ApplicationModel ;
using Lorvitor.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
    public sealed class SetPressureControlViewPlugin : ToolViewPlugin
    {
        public override string ID
        {
            get { return "TelmeTec.SetPressureView"; }
        }

        public override string Name
        {
            get {  return Lorvitor.CommonStrings.Strings.Label_Set_Pressure; }
        }

        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

        /// <summary>
        /// The clone is a fresh plugin with no control and a new empty property bag, so no state is
        /// copied.
        /// </summary>
        public override object Clone()
        {
            return new SetPressureControlViewPlugin();
        }

        /// <summary>
        /// Stays null until CreateUI runs, so Control returns null before then.
        /// </summary>
        private SetPressureControl _control;

        public override Control Control
        {
            get { return _control; }
        }

        public override Control CreateUI(ISignalSheet sheet)
        {
            _control = new SetPressureControl(sheet);
            return _control;
        }

        private PropertyBag _properties = new PropertyBag();

        public override PropertyBag Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }
        protected override void OwnerSheetChanged()
        {
            // The null-conditional skips rebinding when the owner sheet changes before CreateUI
            // has built a control.
            _control?.SetSignalSheet(OwnerSheet);
        }
    }
}
