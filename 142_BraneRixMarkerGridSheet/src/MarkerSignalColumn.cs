/*
 * Grid column that reduces one signal's samples across each marker's period to a single statistic,
 * such as mean, extremes, spread or sum, chosen by the signal format's Processing setting.
 * GetRawValue finds the signal sessions for the marker, reads samples from the first one and
 * applies the statistic; every failure path yields NaN, which GetFormattedValues shows as an empty
 * cell. The label and unit are derived from the signal and the processing choice, so a variance
 * column shows a squared unit.
 */
using System;
using System.Drawing;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.SignalProcessing;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerSignalColumn : MarkerColumn
    {
        private readonly MarkerNumberFormat _numberFormat;
        private readonly MarkerSignalFormat _signalFormat;
        
        public MarkerSignalColumn(String name, MarkerModel model, MarkerSignalFormat format)
            : base(name, String.Empty, String.Empty, null, null, model)
        {
            // A supplied format may already carry a signal, so its label and unit are copied into
            // Identity at once; a new format has no signal, and every row is NaN until one is set.
            if (format != null)
            {
                _signalFormat = format;
                OnPropertiesChanged();
            }
            else
            {
                _signalFormat = new MarkerSignalFormat();
            }
            _numberFormat                   = new MarkerNumberFormat();
            // Four decimal places is the starting display precision.
            _numberFormat.DecimalPlaces     = 4;

            AddFormat(_numberFormat);
            AddFormat(_signalFormat);
            
            TextFormat.Alignment            = StringAlignment.Far;

            Identity.UnitReadOnly           = true;
        }

        protected override void OnPropertiesChanged()
        {
            // Without a signal, Identity is left untouched.
            if (_signalFormat.Signal != null)
            {
                Identity.Label  = _signalFormat.Signal.Info.Label;
                Identity.Unit   = _signalFormat.Signal.Info.Unit;
            }
        }

        public override String Label
        {
            get
            {
                // An explicit Identity label wins over the signal's own label; either one gets the
                // processing suffix.
                if (!String.IsNullOrEmpty(Identity.Label))
                {
                    return ProcessLabel(Identity.Label);
                }

                if (_signalFormat.Signal != null)
                {
                    return ProcessLabel(_signalFormat.Signal.Info.Label);
                }
                return String.Empty;
            }
            set
            {
                base.Label = value;
            }
        }

        public override String Units
        {
            get
            {
                if (_signalFormat.Signal != null)
                {
                    return ProcessUnit(_signalFormat.Signal.Info.Unit);
                }
                return String.Empty;
            }
            set
            {
                base.Units = value;
            }
        }

        private String ProcessLabel(String label)
        {
            String result = label;

            // Appends a space and the processing name in parentheses to the label; a Processing
            // value not listed here leaves the label as it is.
            switch (_signalFormat.Processing)
            {
                case MarkerSignalFormat.NumberProcessing.Average:
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingAverage });
                    break;
                case MarkerSignalFormat.NumberProcessing.Minimum:
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingMininum });
                    break;
                case MarkerSignalFormat.NumberProcessing.Maximum:
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingMaximum });
                    break;
                case MarkerSignalFormat.NumberProcessing.PeakToPeak:                
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingPeakToPeak });
                    break;
                case MarkerSignalFormat.NumberProcessing.StandardDeviation:                
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingStandardDeviation });
                    break;
                case MarkerSignalFormat.NumberProcessing.Variance:               
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingVariance });
                    break;
                case MarkerSignalFormat.NumberProcessing.RootMeanSquare:                
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingRootMeanSquare });
                    break;
                case MarkerSignalFormat.NumberProcessing.Sum:                
                    result += String.Format(" ({0})", new Object[] { Strings.ProcessingSum });
                    break;
            }
            return result;
        }

        private String ProcessUnit(String unit)
        {
            // Variance is in squared units, so e.g. "mV" becomes "mV^2"; every other statistic
            // keeps the signal's unit.
            if (_signalFormat.Processing == MarkerSignalFormat.NumberProcessing.Variance)
            {
                return unit + "^2";
            }
            return unit;
        }

        public override Object GetRawValue(int rowIndex)
        {
            if (Model != null && _signalFormat.Signal != null)
            {                
                Marker marker   = Model.GetMarkerAt(rowIndex);
                if(marker != null)
                {                    
                    // Only the first session returned for the marker's range is measured; no
                    // session gives NaN.
                    ISession[] sessions = _signalFormat.Signal.Sessions.FromTimeRange(marker.Period.From, marker.Period.To, false);
                    if (sessions.Length > 0)
                    {
                        return GetMarkerValue(marker, sessions[0]);
                    }
                }
            }
            return Double.NaN;
        }

        public override String[] GetFormattedValues(int rowIndex)
        {
            // GetRawValue returns a double on every path, so the unboxing cast holds.
            double value    = (double)GetRawValue(rowIndex);
            String msg      = String.Empty;
            if (!Double.IsNaN(value))
            {
                // Example: with a display scale whose unit factor is 1000, a raw 2500 is shown as
                // 2.5 before formatting.
                value   /= GetUnitScaling(_numberFormat.DisplayScale);
                msg     = value.ToString(_numberFormat.NumberFormatString);
            }
            return new string[] { msg };
        }
        
        private Double GetMarkerValue(Marker marker, ISession session)
        {
            // Both ends are turned into sample indices of this session, and the difference is the
            // sample count; e.g. indices 2000 and 2500 read 500 samples starting at 2000.
            long fromIndex  = session.DateToIndex(marker.Period.From);
            long len        = session.DateToIndex(marker.Period.To) - fromIndex;

            // Empty or reversed periods and spans over one million samples give NaN instead of
            // being read.
            if (len <= 0 || len > 1000000)
            {
                return Double.NaN;
            }

            double[] buffer = session.ReadSamples(fromIndex, len, ReadOptions.None);
            if (buffer.Length > 0)
            {
                // NaN samples are handled by SignalConditioning before any statistic, and the call
                // may replace the buffer since it is passed by ref.
                SignalConditioning.ProcessNaN(ref buffer, 0.1, 0);

                switch (_signalFormat.Processing)
                {
                    case MarkerSignalFormat.NumberProcessing.Average:
                        return Maths.Mean(buffer);

                    case MarkerSignalFormat.NumberProcessing.Minimum:
                        return Maths.Min(buffer);
                        
                    case MarkerSignalFormat.NumberProcessing.Maximum:
                        return Maths.Max(buffer);
                        
                    case MarkerSignalFormat.NumberProcessing.PeakToPeak:
                        return Maths.Max(buffer) - Maths.Min(buffer);
                        
                    case MarkerSignalFormat.NumberProcessing.StandardDeviation:
                        return Maths.SD(buffer);
                        
                    case MarkerSignalFormat.NumberProcessing.Variance:
                        // Variance is derived as the standard deviation squared, e.g. SD 3 gives
                        // 9.
                        return Math.Pow(Maths.SD(buffer), 2);
                    
                    case MarkerSignalFormat.NumberProcessing.RootMeanSquare:
                        return Maths.RMS(buffer);
                        
                    case MarkerSignalFormat.NumberProcessing.Sum:
                        return Maths.Sum(buffer);
                        
                }
            }
            // Reached for an empty read or a Processing value with no case above.
            return Double.NaN;
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _signalFormat.GenerateDescription(writer);
            _numberFormat.GenerateDescription(writer);                    
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {            
            // No format is passed, so the column starts without a signal; the XML document is not
            // read.
            return new MarkerSignalColumn(String.Empty, sheet.Model, null);
        }

        internal double ScaleValue(double value)
        {
            // Applies the same display-scale division that GetFormattedValues uses, for callers
            // that need the scaled number without text.
            return value / GetUnitScaling(_numberFormat.DisplayScale);
        }
    }
}
