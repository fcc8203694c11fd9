/*
 * Wraps a HypnodensityControl as a tool view whose settings live in the control once it exists.
 * Until CreateUI runs, a bag set through Properties is held here and then applied right after the
 * control is initialized with the sheet. After that, Properties reads and writes the control
 * directly, and owner sheet changes are forwarded to it.
 */
using BraneRix.SignalSheets.Controls;
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Core
{
	public class HypnodensityControlPlugin : ToolViewPlugin
	{
        HypnodensityControl _control;
        PropertyBag _properties;
        public override System.Windows.Forms.Control Control
        {

            get { return _control; }

        }

        /// <summary>
        /// Before the control exists, the getter returns the kept bag (or an empty one) while the setter keeps the
        /// bag for CreateUI to apply.
        /// </summary>
        public override PropertyBag Properties { get => _control==null?(_properties ?? new PropertyBag()):_control.Properties; set { if(_control!=null) _control.Properties=value; else _properties=value; } }
        public override string ID
        {
            get
            {
                return "BraneRix.Hypnodensity";
            }
        }

        public override string Name
        {
            get
            {
				return Strings.SleepStagesConfidencePlot;
            }
        }
        public override Control CreateUI(ISignalSheet sheet)
        {
            _control = new HypnodensityControl();
            _control.Initialize(sheet, true, true);
            // The bag is applied after Initialize, so it acts on a control already bound to the
            // sheet. A bag that was never set skips the assignment.
            if(_properties!=null)
                _control.Properties=_properties;
            return _control;
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override object Clone()
        {
            // Any kept properties are not copied to the new instance.
            return new HypnodensityControlPlugin();
        }

        protected override void OwnerSheetChanged()
        {
            // Before CreateUI this does nothing, and the control later takes the sheet passed to
            // CreateUI instead.
            _control?.SetSignalSheet(OwnerSheet);
        }
    }
}
