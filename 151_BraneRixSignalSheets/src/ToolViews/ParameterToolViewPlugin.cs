/*
 * Plugs a parameter view into a signal sheet and exposes its five settings as a PropertyBag. The
 * Properties getter builds a bag from the settings under the PropertySchema keys, and the setter
 * copies back only the keys a bag contains. CreateUI builds the control from the sheet's workspace
 * and gives it a reference to this plugin. OwnerSheetChanged does nothing, so the control is not
 * told about a new owner sheet.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Windows.Forms;


namespace BraneRix.SignalSheets.ToolViews
{
    public sealed class ParameterToolViewPlugin : ToolViewPlugin
    {
        /// <summary>
        /// Key names shared by the Properties getter and setter; changing one means bags built with
        /// the old key are no longer read back.
        /// </summary>
        private static class PropertySchema
        {
            internal const string ControlLayout = "controlLayout";
            internal const string IndexType = "indexType";
            internal const string FirstPeriod = "firstPeriod";
            internal const string SecondPeriod = "secondPeriod";
            internal const string InSleep = "inSleep";
        }

        private ParameterViewControl _control = null;

        public override Control Control
        {
            get { return _control; }
        }

        public override string ID
        {
            get
            {
                return "TelmeTec.ParameterToolViewPlugin";
            }
        }

        public override string Name
        {
            get
            {
                return Strings.ParameterView;
            }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public ControlLayout ControlLayout { get; set; }

        public IndexType IndexType { get; set; }

        public String FirstNamedPeriodKey { get; set; }

        public String SecondNamedPeriodKey { get; set; }

        public Boolean InSleep { get; set; }

        public override PropertyBag Properties
        {
            get
            {
                // A new bag is built on every read, so editing the returned bag does not change
                // the plugin until it is assigned back through the setter.
                return new PropertyBag()
                {
                    {PropertySchema.ControlLayout, ControlLayout},
                    {PropertySchema.IndexType, IndexType},
                    {PropertySchema.FirstPeriod, FirstNamedPeriodKey},
                    {PropertySchema.SecondPeriod, SecondNamedPeriodKey},
                    {PropertySchema.InSleep, InSleep}
            };
            }
            set
            {
                // A null bag leaves every setting unchanged.
                if (value == null)
                {
                    return;
                }
                // Each key is optional: a bag holding only "inSleep" = true sets InSleep and keeps
                // the other four settings as they were.
                if (value.ValueExists(PropertySchema.ControlLayout))
                {
                    // The casts are direct, so a value of another type under a known key throws
                    // InvalidCastException and stops the remaining keys from being applied.
                    ControlLayout = (ControlLayout)value[PropertySchema.ControlLayout];
                }
                if (value.ValueExists(PropertySchema.IndexType))
                {
                    IndexType = (IndexType)value[PropertySchema.IndexType];
                }
                if (value.ValueExists(PropertySchema.FirstPeriod))
                {
                    FirstNamedPeriodKey = (String)value[PropertySchema.FirstPeriod];
                }
                if (value.ValueExists(PropertySchema.SecondPeriod))
                {
                    SecondNamedPeriodKey = (String)value[PropertySchema.SecondPeriod];
                }
                if (value.ValueExists(PropertySchema.InSleep))
                {
                    InSleep = (Boolean)value[PropertySchema.InSleep];
                }
            }
        }

        public override Control CreateUI(ISignalSheet sheet)
        {
            // The control is built from sheet.Workspace rather than the sheet itself, so a null
            // sheet throws here.
            _control = new ParameterViewControl(sheet.Workspace);
            // The back-reference is set after construction, so the control's constructor cannot
            // reach the plugin's settings.
            _control.ToolViewPlugin = this;
            return _control;
        }

        protected override void OwnerSheetChanged()
        {

        }

        /// <summary>
        /// The copy starts with all five settings at their defaults (null period keys, InSleep
        /// false); the current settings are not copied.
        /// </summary>
        public override object Clone()
        {
            return new ParameterToolViewPlugin();
        }
    }
}
