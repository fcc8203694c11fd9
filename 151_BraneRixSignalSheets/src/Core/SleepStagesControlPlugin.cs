/*
 * Exposes a sleep-stages bar chart as a tool view plugin. Properties set before CreateUI are held
 * in a buffer and applied to the chart when it is built. After that, property reads and writes
 * pass straight to the chart. When the owner sheet changes, an existing chart is rebound to the
 * new sheet.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms.Controls;
using System;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Core {
    public class SleepStagesControlPlugin : ToolViewPlugin {

        /// <summary>
        /// Stays null until CreateUI runs, and each member checks it to choose between the chart
        /// and the buffered bag.
        /// </summary>
        private SleepStagesBarChartControl _control;
        private PropertyBag _properties;

        public override Control Control {
            get { return _control; }
        }

        public override PropertyBag Properties {
            get {
                if (_control != null) {
                    return _control.Properties;
                }
                // Before the chart exists this returns the stored _properties, or a fresh
                // empty bag if none were given.
                return _properties ?? new PropertyBag();
            }
            set {
                if (_control != null) {
                    // Once the chart exists, writes go only to it and _properties keeps its
                    // earlier value.
                    _control.Properties = value;
                    return;
                }
                _properties = value;
            }
        }

        public override string ID {
            get { return ("BraneRix.SleepStages"); }
        }

        public override string Name {
            get { return Strings.SleepTypes; }
        }

        public override Version Version {
            get { return new Version(1, 0, 0); }
        }

        public override object Clone() {
            // Copies neither the chart nor the buffered properties.
            return new SleepStagesControlPlugin();
        }

        public override Control CreateUI(ISignalSheet sheet) {
            _control = new SleepStagesBarChartControl();
            _control.Initialize(sheet, true, true);
            // Runs after Initialize, and only when properties were set earlier; otherwise the
            // chart keeps its own bag.
            if (_properties != null) {
                _control.Properties = _properties;
            }
            return _control;
        }

        protected override void OwnerSheetChanged() {
            if (_control != null) {
                // Before CreateUI this does nothing, and the chart later binds to the sheet passed
                // to CreateUI.
                _control.SetSignalSheet(OwnerSheet);
            }
        }
    }
}
