/*
 * Tool view that hosts the staging history control. Properties assigned before CreateUI are stored
 * and applied when the control is built. After that, reads and writes go straight to the control,
 * and owner sheet changes are forwarded to it.
 */
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Core
{
    public class StagingHistoryToolView : ToolViewPlugin
    {
        private StagingHistoryControl _control;
        private PropertyBag _properties;

        public override Control Control => _control;

        public override object Clone()
        {
            // The clone is a fresh instance with no control and no stored properties.
            return new StagingHistoryToolView();
        }

        public override PropertyBag Properties
        {
            get
            {
                if (_control != null)
                    return _control.Properties;
                // Before CreateUI this returns the value the setter stored, or a new empty bag.
                return _properties ?? new PropertyBag();
            }
            set
            {
                if (_control != null)
                {
                    // Once the control exists, the stored bag is no longer updated, so _properties
                    // may be out of date.
                    _control.Properties = value;
                }
                else
                {
                    _properties = value;
                }
            }
        }

        public override string Name => Strings.StagingHistory;
        public override string ID => "BraneRix.StagingHistory";
        public override bool ToolViewOnly => true;
        public override bool CanMaximize => true;

        public override Control CreateUI(ISignalSheet sheet)
        {
            _control = new StagingHistoryControl(sheet);
            if (_properties != null)
            {
                _control.Properties = _properties;
            }

            return _control;
        }

        public override Version Version => new Version(2, 0, 0);

        protected override void OwnerSheetChanged()
        {
            // Before CreateUI nothing is forwarded, because CreateUI receives the sheet directly.
            if (_control != null)
            {
                _control.SetSignalSheet(OwnerSheet);
            }
        }
    }
}
