/*
 * Edits a value axis's display settings and, when a signal view is supplied, that view's height,
 * grid and lock flag. The constructor fills the controls from the axis and view, and nothing is
 * written back until ApplyValues pushes each setting in a fixed order. _scaleUnit is the shared
 * state: it is derived from the axis range, changed by the unit combo, used to scale stored values
 * down for display and to scale typed values back up. The two validity flags link applying to
 * refreshing, because a failed parse stops later refreshes from overwriting the user's text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;
using BraneRix.SignalSheets.SignalSheetsInterface;
using BraneRix.SignalSheets.Plugins;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets;
using Lorvitor.SystemUtilities;

using Utilities = Lorvitor.ComponentModel.Utilities;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
    public partial class AxisFormattingControl : UserControl
    {
        #region class variables

        ISignalView _signalView = null;
        IValueAxis _valueAxis = null;
        /// <summary>
        /// Replaced in UpdateUI by the magnitude computed from the axis range, so this initial
        /// value is not used for display.
        /// </summary>
        private Magnitude _scaleUnit= Magnitude.milli;
        /// <summary>
        /// Both flags start true so that the first refresh writes the low and high boxes;
        /// ApplyAxisLowHighValue resets them on each apply.
        /// </summary>
        bool _lowValueValid = true;
        bool _highValueValid = true;

        #endregion

        #region construction

        public AxisFormattingControl(ISignalView signalView, IValueAxis valueAxis)
        {
            // The fields are assigned before InitializeComponent and UpdateUI because UpdateUI
            // reads both of them.
            _signalView = signalView;
            _valueAxis = valueAxis;
            InitializeComponent();

            _axisLowErrorProvider.Clear();
            _axisHighErrorProvider.Clear();

            _prefixLabel.Text = Utilities.FixTranslationText(_prefixLabel.Text, string.Empty);
            _autoPrefixCheckBox.Text = Utilities.FixTranslationText(_autoPrefixCheckBox.Text, string.Empty);
            _axisGridCheckBox.Text = Utilities.FixTranslationText(_axisGridCheckBox.Text, string.Empty);

            UpdateUI();
            _lockAxisCheckBox.Text = Strings.ExcludeWhenScalingAll;
        }

        #endregion

        #region class functions

        private void UpdateUI()
        {
            _scaleUnit = AxisUtils.CalculateScaleType(_valueAxis.Range);
            _autoPrefixCheckBox.Checked = _valueAxis.AutoMagnitude;
            // Height only applies through a signal view, so without one its box is hidden.
            if (_signalView == null)
            {
                _axisHeightTextBox.Visible = false;
            }
            UpdateValues();
        }

        private void UpdateValues()
        {
            IValueAxis valueAxis = _valueAxis;

            _scaleUnit = AxisUtils.CalculateScaleType(_valueAxis.Range);
            Magnitude scaleType = _scaleUnit;
            // Maps the magnitude to the combo's index order, nano at 0 through tera at 7, matching
            // OnSelectedUnitComboItemChanged. COUNT leaves the selection unchanged.
            switch (scaleType)
            {
                case Magnitude.COUNT:
                    break;
                case Magnitude.nano:
                    _unitsCombo.SelectedIndex = 0;
                    break;
                case Magnitude.micro:
                    _unitsCombo.SelectedIndex = 1;
                    break;
                case Magnitude.milli:
                    _unitsCombo.SelectedIndex = 2;
                    break;
                case Magnitude.NONE:
                    _unitsCombo.SelectedIndex = 3;
                    break;
                case Magnitude.kilo:
                    _unitsCombo.SelectedIndex = 4;
                    break;
                case Magnitude.mega:
                    _unitsCombo.SelectedIndex = 5;
                    break;
                case Magnitude.giga:
                    _unitsCombo.SelectedIndex = 6;
                    break;
                case Magnitude.tera:
                    _unitsCombo.SelectedIndex = 7;
                    break;
            }

            // Setting SelectedIndex to a new index raises SelectedIndexChanged, which already
            // refreshes the boxes. This explicit call covers the case where the index was
            // unchanged or the magnitude was COUNT.
            UpdateLowHighTextValues();

            _roundingPlacesTextBox.Text = valueAxis.DecimalPlaces.ToString();
            _autoDecimals.Checked = valueAxis.AutoDecimals;

            if (_signalView != null)
            {
                this._axisHeightTextBox.Text = this._signalView.Height.ToString();
                // Bordered sheets keep their own grid flag, so the checkbox reflects whichever
                // flag the sheet's current mode uses; ApplyAxisGrid writes back to the same one.
                if (this._signalView.SignalSheet.IsBordered)
                {
                    this._axisGridCheckBox.Checked = this._signalView.DrawAxisGridBordered;
                }
                else
                {
                    this._axisGridCheckBox.Checked = this._signalView.DrawAxisGrid;
                }
                this._lockAxisCheckBox.Checked = this._signalView.LockAxis;
            }
        }

        private void UpdateLowHighTextValues()
        {
            // After a failed parse both boxes keep the user's text instead of being overwritten
            // with the stored range.
            if (_highValueValid && _lowValueValid)
            {
                IValueAxis valueAxis = _valueAxis;
                // Values are shown rounded to three decimals, so 12.34567 appears as 12.346.
                _axisLowTextBox.Text = Math.Round(AxisUtils.ScaleValueDown(valueAxis.Low, _scaleUnit), 3).ToString();
                _axisHighTextBox.Text = Math.Round(AxisUtils.ScaleValueDown(valueAxis.High, _scaleUnit), 3).ToString();

                string scaleString = string.Empty;
                // NONE gives an empty prefix, so the unit label becomes a space followed by the
                // signal's unit.
                if (_scaleUnit != Magnitude.NONE)
                {
                    scaleString = AxisUtils.MagnitudeToString(this._scaleUnit);
                }
                if (_signalView != null)
                {
                    _axisLowUnitLabel.Text = string.Format("{0} {1}", scaleString, _signalView.Signal.Info.Unit);
                    _axisHighUnitLabel.Text = string.Format("{0} {1}", scaleString, _signalView.Signal.Info.Unit);
                }
                else
                {
                    _axisLowUnitLabel.Text = scaleString;
                    _axisHighUnitLabel.Text = scaleString;
                }

            }
        }

        /// <summary>
        /// Changes only the display scale; the axis Magnitude is written later by ApplyAxisScale.
        /// Any exception from the refresh is caught and ignored.
        /// </summary>
        private void OnSelectedUnitComboItemChanged(object sender, EventArgs e)
        {
            try
            {
                // An index of -1 matches no case, so _scaleUnit keeps its previous value.
                switch (_unitsCombo.SelectedIndex)
                {
                    case 0:
                        _scaleUnit = Magnitude.nano;
                        break;
                    case 1:
                        _scaleUnit = Magnitude.micro;
                        break;
                    case 2:
                        _scaleUnit = Magnitude.milli;
                        break;
                    case 3:
                        _scaleUnit = Magnitude.NONE;
                        break;
                    case 4:
                        _scaleUnit = Magnitude.kilo;
                        break;
                    case 5:
                        _scaleUnit = Magnitude.mega;
                        break;
                    case 6:
                        _scaleUnit = Magnitude.giga;
                        break;
                    case 7:
                        _scaleUnit = Magnitude.tera;
                        break;
                }

                UpdateLowHighTextValues();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs after ApplyAutoPrefix, so it sees the AutoMagnitude just written and sets a fixed
        /// magnitude only when auto prefix is off.
        /// </summary>
        private void ApplyAxisScale()
        {
            IValueAxis valueAxis = _valueAxis;
            if (valueAxis.AutoMagnitude == false)
            {
                valueAxis.Magnitude = this._scaleUnit;
            }
        }

        private void ApplyAxisLowHighValue()
        {
            IValueAxis valueAxis = _valueAxis;
            double low = 0.0;
            double high = 0.0;


            // Each flag becomes true only when its box parses with the invariant culture. The
            // flags then govern whether UpdateLowHighTextValues may rewrite the boxes.
            _lowValueValid = false;
            _highValueValid = false;

            if (DoubleUtils.TryParseInvariant(_axisLowTextBox.Text, out low))
            {
                // Typed values are in the displayed unit and are scaled back up to axis units
                // before the checks and before storing.
                low = AxisUtils.ScaleValueUp(low, this._scaleUnit);
                _lowValueValid = true;
            }

            if (DoubleUtils.TryParseInvariant(_axisHighTextBox.Text, out high))
            {
                high = AxisUtils.ScaleValueUp(high, this._scaleUnit);
                _highValueValid = true;
            }

            _axisLowErrorProvider.SetIconPadding(_axisHighTextBox, -8);
            _axisLowErrorProvider.SetIconPadding(_axisLowTextBox, -8);

            // The first failing check sets its error icon and returns, leaving the axis range
            // unchanged; for example, low 5 and high 2 stop at the low-greater-than-high check.
            if (_lowValueValid == false)
            {
                _axisLowErrorProvider.SetError(_axisLowTextBox, Strings.NotAValidNumber);
                return;
            }
            if (_highValueValid == false)
            {
                _axisLowErrorProvider.SetError(_axisHighTextBox, Strings.NotAValidNumber);
                return;
            }
            if (low > high)
            {
                _axisLowErrorProvider.SetError(_axisLowTextBox, Strings.ErrorAxisLowIsGreaterThanHigh);
                return;
            }

            if (high < low)
            {
                _axisHighErrorProvider.SetError(_axisHighTextBox, Strings.ErrorAxisIsHighLessThanLow);
                return;
            }

            _axisLowErrorProvider.Clear();
            _axisHighErrorProvider.Clear();

            // The range reaches the axis only through the signal view. Without one, the input is
            // checked but not stored.
            if (_signalView != null)
            {
                _signalView.SetAxisLowHigh(low, high);
            }
        }

        private void ApplyAxisHeight()
        {
            int height;
            if (Int32.TryParse(_axisHeightTextBox.Text, out height))
            {
                // Heights from the view's MinSize up to 399 are applied at the view's current Y
                // position; other values are ignored without an error.
                if (height >= _signalView.MinSize && height < 400)
                {
                    _signalView.SetPositionHeight(_signalView.YPosition, height);
                }
            }
        }

        private void ApplyRoundingBoxValue()
        {
            // With automatic decimals on, the box is disabled and its text is not applied.
            if (!this._autoDecimals.Checked)
            {
                IValueAxis valueAxis = _valueAxis;
                int roundPlaces = 0;
                if (Int32.TryParse(_roundingPlacesTextBox.Text, out roundPlaces))
                {
                    // Only 0 to 5 places are accepted; for example, 7 is ignored and the axis
                    // keeps its previous DecimalPlaces.
                    if (roundPlaces >= 0 && roundPlaces <= 5)
                    {
                        valueAxis.DecimalPlaces = roundPlaces;
                        UpdateLowHighTextValues();
                    }
                }
            }
        }

        private void ApplyAxisGrid()
        {
            if (this._signalView.SignalSheet.IsBordered)
            {
                this._signalView.DrawAxisGridBordered = this._axisGridCheckBox.Checked;
            }
            else
            {
                this._signalView.DrawAxisGrid = this._axisGridCheckBox.Checked;
            }
        }

        private void ApplyLockAxis()
        {
            this._signalView.LockAxis = this._lockAxisCheckBox.Checked;

        }

        private void ApplyAutoDecimals()
        {
            this._valueAxis.AutoDecimals = this._autoDecimals.Checked;
        }

        private void ApplyAutoPrefix()
        {
            IValueAxis valueAxis = _valueAxis;
            // When auto prefix goes from off to on, the current display scale is stored as the
            // axis Magnitude before the flag is set.
            if (valueAxis.AutoMagnitude == false && this._autoPrefixCheckBox.Checked)
            {
                valueAxis.Magnitude = this._scaleUnit;
            }
            valueAxis.AutoMagnitude = this._autoPrefixCheckBox.Checked;
        }

        /// <summary>
        /// The order matters. ApplyAutoPrefix must precede ApplyAxisScale, and
        /// ApplyAxisLowHighValue must set the validity flags before ApplyRoundingBoxValue refreshes
        /// the boxes through them.
        /// </summary>
        internal void ApplyValues()
        {
            ApplyAutoPrefix();
            ApplyAutoDecimals();
            ApplyAxisScale();
            ApplyAxisLowHighValue();
            ApplyRoundingBoxValue();
            ApplyAxisHeight();
            if (_signalView != null)
            {
                this.ApplyAxisGrid();
                this.ApplyLockAxis();
            }
        }

        #endregion

        private void _autoDecimals_CheckedChanged(object sender, EventArgs e)
        {
            // This also runs when UpdateValues sets Checked from the axis, which keeps the box's
            // enabled state consistent from the start.
            _roundingPlacesTextBox.Enabled = !_autoDecimals.Checked;
        }

        #region events handlers

        private void AxisHighTextChanged(object sender, EventArgs e)
        {
        }

        #endregion events handlers
    }
}
