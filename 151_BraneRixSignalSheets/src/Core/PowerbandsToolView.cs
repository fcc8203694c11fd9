/*
 * Keeps a powerbands tool view's band list together with the signal lock, active signal and axis
 * settings, and stores them in property bags. Bands are written as global properties under keys
 * band0, band1 and so on, each as one text "name;lower;upper;color", and are read back the same
 * way when Properties is set. The other settings are added only by Properties. CreateUI makes the
 * PowerbandsControl and keeps it, so Properties can call its UpdateProperties first and owner
 * sheet changes reach it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Studies;
using BraneRix.SignalSheets.Views;
using BraneRix.SignalSheets.Model;

namespace BraneRix.SignalSheets.Core
{
    public class PowerbandsToolView : ToolViewPlugin
    {
        #region Fields
        private PowerbandsControl _control;

        private bool _lockedToSignal;
        /// <summary>
        /// Descriptions returns this same list, so callers edit it in place, and LoadDescriptions
        /// clears and refills it rather than replacing it.
        /// </summary>
        private List<PowerbandDescription> _bandDescriptions = new List<PowerbandDescription>();
        /// <summary>
        /// It starts null until it is set or loaded from a bag.
        /// </summary>
        private string _activeSignal;
        private GraphAxes<double, double> _axes = new GraphAxes<double, double>();
        #endregion
        #region Properties

        public List<PowerbandDescription> Descriptions
        {
            get 
            {
                return _bandDescriptions; 
            }
        }

        public bool LockedToSignal
        {
           get { return _lockedToSignal; }
            set { _lockedToSignal = value; }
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

        public override PropertyBag GlobalProperties
        {
            get 
            {
                PropertyBag bag = new PropertyBag();
                // The bag is new on each call, so it holds only the current bands.
                SaveDescriptions(bag);
                return bag;
            }
        }

        #endregion
        #region Public Methods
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
            // A null bag changes nothing. Otherwise the lock flag and active signal change only
            // when present with the right type, while axes and bands are always reloaded, so a bag
            // without band keys empties the band list.
            set
            {
                if (value != null)
                {
                    Initialized = true;

                    if (value.ValueExists("LockedToSignal", typeof(bool)))
                    {
                        _lockedToSignal = (bool)value["LockedToSignal"];
                    }

                    if (value.ValueExists("ActiveSignal", typeof(string)))
                    {
                        _activeSignal = (string)value["ActiveSignal"];
                    }

                    _axes.Load(value);

                    LoadDescriptions(value);
                }
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Try to load band descriptions from the provided bag.
        /// </summary>
        private void LoadDescriptions(PropertyBag bag)
        {
            // The list is cleared first, so a bag with no band0 leaves no bands.
            _bandDescriptions.Clear();

            // Keys are read from band0 upward, and reading stops at the first missing key or after
            // band99, so a gap in the numbering drops all later bands. A value that does not split
            // into exactly four non-empty parts is skipped without stopping: "Alpha;8;12;Red"
            // loads, while "Alpha;8;12" or a name containing ";" does not.
            for (int bandNr = 0; bandNr < 100; bandNr++)
            {
                string key = "band" + bandNr;
                if (!bag.ValueExists(key)) break;

                string valString = (string)bag[key];
                string[] parts = valString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 4)
                {
                    PowerbandDescription vd = new PowerbandDescription();

                    vd.Name = parts[0];
                    vd.LowerBounds = DoubleUtils.DoubleStringToValue(parts[1]);
                    vd.UpperBounds = DoubleUtils.DoubleStringToValue(parts[2]);
                    vd.ForeColor = ColorTranslator.FromHtml(parts[3]);
                    _bandDescriptions.Add(vd);
                }
            }
        }

        private void SaveDescriptions(PropertyBag bag)
        {
            // Save value descriptions
            int nr = 0;
            foreach (PowerbandDescription vd in _bandDescriptions)
            {
                // Bounds are written with DoubleUtils.DoubleValueToString and read with
                // DoubleStringToValue, and the colour goes through ColorTranslator in both
                // directions, so a saved band loads back with the same fields.
                string vds = vd.Name + ";" +
                             DoubleUtils.DoubleValueToString(vd.LowerBounds) + ";" +
                             DoubleUtils.DoubleValueToString(vd.UpperBounds) + ";" +
                             ColorTranslator.ToHtml(vd.ForeColor);
                bag["band" + nr.ToString()] = vds;
                nr++;
            }

        }
        #endregion
        #region IPlugin Members
        public override Control Control
        {
            get { return _control; }
        }

        public override object Clone()
        {
            // The clone starts with an empty band list and no control; no field of this instance
            // is copied.
            return new PowerbandsToolView();
        }


        #endregion
        #region IToolViewPlugin Members

        public override string Name
        {
            get { return Strings.Powerbands; }
        }

        public override string ID
        {
            get { return "BraneRix.Powerbands"; }
        }

        public override Control CreateUI(ISignalSheet sheet)
        {
            // Each call replaces the kept control that Control, Properties and OwnerSheetChanged
            // use.
            _control = new PowerbandsControl(sheet);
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
            if (_control != null)
            {
                _control.SetSignalSheet(OwnerSheet);
            }
        }
        #endregion
    }
}
