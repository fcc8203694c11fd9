/*
 * Holds a periodogram tool view's settings and moves them to and from property bags. FFT order,
 * window type and overlap form the global part. Properties adds the signal lock flag, the active
 * signal name and the graph axes. CreateUI makes the PeriodogramControl and keeps it, so that
 * reading Properties calls its UpdateProperties first and an owner sheet change is passed on to
 * it.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Model;
using BraneRix.SignalSheets.Views;

namespace BraneRix.SignalSheets.Core
{
    public class PeriodogramToolView : ToolViewPlugin
    {
        #region Fields
        private PeriodogramControl _control;

        /// <summary>
        /// The defaults are FFT order 8, a Hann window, 0.5 overlap, not locked and an empty active
        /// signal name.
        /// </summary>
        private int _fftOrder = 8;
        private WindowType _windowType = WindowType.Hann;
        private double _overlap = 0.50d;
        private bool _lockedToSignal = false;
        private string _activeSignal = string.Empty;
        private GraphAxes<double, double> _axes = new GraphAxes<double, double>();
        #endregion
        #region Properties

        public int FFTOrder
        {
            get { return _fftOrder; }
            set { _fftOrder = value; }
        }

        public WindowType WindowType
        {
            get { return _windowType; }
            set { _windowType = value; }
        }

        public double Overlap
        {
            get { return _overlap; }
            set { _overlap = value; }
        }

        public string ActiveSignal
        {
            get { return _activeSignal; }
            set { _activeSignal = value; }
        }

        public GraphAxes<double, double> Axes
        {
            get
            {
                return _axes;
            }
        }


        #endregion
        #region Public Methods

        public override PropertyBag GlobalProperties
        {
            get
            {
                // A new bag is built on every call, with the window type stored as its name so the
                // Properties setter can parse it back.
                return new PropertyBag
                {
                    ["FFTOrder"] = _fftOrder,
                    ["WindowType"] = _windowType.ToString(),
                    ["Overlap"] = _overlap,
                };
            }
        }

        public override PropertyBag Properties
        {
            get
            {
                if (_control != null)
                {
                    _control.UpdateProperties();
                }

                var p = GlobalProperties;

                p["LockedToSignal"] = _lockedToSignal;
                p["ActiveSignal"] = _activeSignal;
                _axes.Save(p);

                return p;
            }
            // A null bag changes nothing. Otherwise the view is marked initialized, and each key
            // replaces its field only when present with the expected type, so absent keys keep
            // current values.
            set
            {
                if (value != null)
                {
                    Initialized = true;
                    if (value.ValueExists("FFTOrder", typeof(int)))
                    {
                        _fftOrder = (int)value["FFTOrder"];
                    }
                    if (value.ValueExists("WindowType", typeof(string)))
                    {
                        // The name is matched case-insensitively, and an unknown name makes
                        // Enum.Parse throw.
                        _windowType = (WindowType)Enum.Parse(typeof(WindowType), value["WindowType"].ToString(), true);
                    }
                    if (value.ValueExists("Overlap", typeof(double)))
                    {
                        _overlap = (double)value["Overlap"];
                    }
                    if (value.ValueExists("LockedToSignal", typeof(bool)))
                    {
                        _lockedToSignal = (bool)value["LockedToSignal"];
                    }
                    if (value.ValueExists("ActiveSignal", typeof(string)))
                    {
                        _activeSignal = (string)value["ActiveSignal"];
                    }
                    // The axes are loaded from every non-null bag, whether or not the other keys
                    // are present.
                    _axes.Load(value);
                }
            }
        }

        public bool LockedToSignal
        {
            get { return _lockedToSignal; }
            set { _lockedToSignal = value; }
        }

        #endregion
        #region IPlugin Members
        public override Control Control
        {
            get { return _control; }
        }

        public override object Clone()
        {
            // The clone starts with default settings and no control; no field of this instance is
            // copied.
            return new PeriodogramToolView();
        }


        #endregion
        #region IToolViewPlugin Members

        public override string Name
        {
			get { return Strings.Periodogram; }
		}

        public override string ID
        {
            get { return "BraneRix.Periodogram"; }
        }

        public override Control CreateUI(ISignalSheet sheet)
        {
            // Each call replaces the kept control, which Control, Properties and OwnerSheetChanged
            // then use.
            _control = new PeriodogramControl(sheet);
            _control.ToolView = this;
            return _control;
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }
        #endregion
        #region Protected Methods
        protected override void OwnerSheetChanged()
        {
            // Before CreateUI there is no control, so a sheet change is not passed on.
            if (_control != null)
            {
                _control.SetSignalSheet(OwnerSheet);
            }
        }
        #endregion
    }
}
