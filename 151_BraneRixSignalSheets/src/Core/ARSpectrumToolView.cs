/*
 * Holds the settings of an AR spectrum tool view and moves them between its fields, a property bag
 * and the on-screen control. CreateUI builds the ARSpectrumControl and gives it a back reference
 * to this view, after which OwnerSheetChanged forwards sheet changes to it. Reading Properties
 * combines GlobalProperties (order, size, window) with the per-view lock, active-signal and axis
 * settings. Writing Properties restores each key only when it is present with the expected type.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Model;
using BraneRix.SignalProcessing.Windowing;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Core {
    public class ARSpectrumToolView : ToolViewPlugin {
        /// <summary>
        /// Null until CreateUI runs, so Properties and OwnerSheetChanged check it before use.
        /// </summary>
        ARSpectrumControl _control;
        private int _arorder = 20;
        private WindowType _windowType = WindowType.Hamming;
        private int _spectrumSize = 500;
        private bool _lockedToSignal=false;
        private string _activeSignal = string.Empty;
        private GraphAxes<double, double> _axes = new GraphAxes<double, double>();

        public int AROrder {
            get { return _arorder; }
            set {
                // Out-of-range values are ignored, not clamped: 1 or 101 leave the order
                // unchanged, while 2 through 100 are stored.
                if(value > 1 && value <= 100)
                    _arorder = value;
            }
        }

        public int SpectrumSize {
            get { return _spectrumSize; }
            set {
                // Accepts 10 through 10000 points; any other value leaves the current size in
                // place.
                if(value>= 10 && value <= 10000)
                    _spectrumSize = value;
            }
        }

        public WindowType WindowType {
            get { return _windowType; }
            set { _windowType = value; }
        }

        public string ActiveSignal {
            get { return _activeSignal; }
            set { _activeSignal = value; }
        }

        public GraphAxes<double, double> Axes {
            get {
                return _axes;
            }
        }
        public override PropertyBag Properties {
            get {
                // Gives the control a chance to update before the bag is built.
                if(_control != null)
                    _control.UpdateProperties();

                // GlobalProperties builds a fresh bag on each call, so the returned bag is not
                // shared with earlier callers.
                PropertyBag bag = GlobalProperties;
                bag["LockedToSignal"] = _lockedToSignal;
                bag["ActiveSignal"] = _activeSignal;
                _axes.Save(bag);
                return bag;
            }
            set {
                if(value != null) {
                    // Set as soon as any non-null bag arrives, even one that holds none of the
                    // keys below.
                    Initialized = true;
                    // Each key is read only when it exists with the stated type; a missing or
                    // wrongly typed entry keeps the current field value.
                    if(value.ValueExists("AROrder", typeof(int)))
                        _arorder = (int)value["AROrder"];
                    if(value.ValueExists("SpectrumSize", typeof(int)))
                        _spectrumSize = (int)value["SpectrumSize"];
                    if(value.ValueExists("WindowType", typeof(string)))
                        _windowType = (WindowType)Enum.Parse(typeof(WindowType), value["WindowType"].ToString(), true);

                    if(value.ValueExists("LockedToSignal", typeof(Boolean)))
                        _lockedToSignal = (bool)value["LockedToSignal"];
                    if(value.ValueExists("ActiveSignal", typeof(string)))
                        _activeSignal = (string)value["ActiveSignal"];

                    _axes.Load(value);
                }
            }
        }

        public bool LockedToSignal {
            get {
                return _lockedToSignal;
            }
            set {
                _lockedToSignal = value;
            }
        }

        public override Control Control {
            get { return _control; }
        }

        public override object Clone() {
            // Returns a new view with default settings; no field of this instance is carried over.
            return new ARSpectrumToolView();
        }

        public override string Name {
            get {
                return Strings.ARSpectrum;
            }
        }

        public override string ID {
            get {
                return "BraneRix.ARSpectrum";
            }
        }

        public override Control CreateUI(ISignalSheet sheet) {
            _control = new ARSpectrumControl(sheet);
            _control.ToolView = this;
            return _control;
        }

        public override Version Version {
            get {
                return new Version(2, 0, 0);
            }
        }

        /// <summary>
        /// Holds only the three spectrum parameters, with the window type written as its name so
        /// the Properties setter can parse it back.
        /// </summary>
        public override PropertyBag GlobalProperties {
            get {
                return new PropertyBag() {
                    ["AROrder"] = _arorder,
                    ["SpectrumSize"] = _spectrumSize,
                    ["WindowType"] = _windowType.ToString()
                };
            }
        }

        protected override void OwnerSheetChanged() {
            // Only a created control needs the new sheet, so before CreateUI the change is ignored
            // here.
            if(_control != null)
                _control.SetSignalSheet(OwnerSheet);
        }
    }
}
