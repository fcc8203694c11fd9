/*
 * Shows one signal as a spreadsheet column of doubles, one value per row. The column keeps the
 * signal in Tag and takes its unit from it. When no custom label is set, it also shows the
 * signal's label. It owns a text format and a number format. GetFormattedValues checks the row and
 * reads its value through the manager, divides each number by the display-scale factor and formats
 * it with the number format string. OnGenerateDescription writes both formats and the signal's XML
 * description, and CreateColumn rebuilds a column from that element through the workspace
 * recording.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System;
using System.Xml;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Public column specialization that contains raw signal data
    /// </summary>
    public class SignalColumn: Column
    {
        #region Class Member Variables...

        /// <summary>
        /// Created with far alignment, so text sits on the trailing edge of the cell.
        /// </summary>
        private TextFormat _textFormat;             // column text format
        /// <summary>
        /// Supplies both the format string used for every cell and the DisplayScale that ScaleValue
        /// divides by.
        /// </summary>
        private NumberFormat _numberFormat;         // column number format

        #endregion

        #region Contructor and Dispose...

        /// <summary>
        /// Construct a new signal column primitive
        /// </summary>
        /// <param name="name">Signal column header name</param>
        /// <param name="signal">Signal that will populate the column</param>
        /// <param name="parent">SignalGridModel that contains this column</param>
        public SignalColumn(string name, ISignal signal, SignalGridModel parent)
            : base(name, string.Empty, signal == null ? string.Empty : signal.Info.Unit, parent)
        {
            // The signal lives only in Tag; Signal reads it back with as, so a tag that is not an
            // ISignal yields null.
            this.Tag = signal;

            _textFormat = new TextFormat();
            _textFormat.Alignment = System.Drawing.StringAlignment.Far;
            this.AddFormat(this._textFormat);

            _numberFormat = new NumberFormat();
            this.AddFormat(this._numberFormat);
            // The unit comes from the signal (empty when the signal is null), so it is locked
            // against editing.
            Identity.UnitReadOnly = true;
        }
        #endregion

        #region Properites...

        /// <summary>
        /// Get the current label or the underlying signal label if none specified.
        /// </summary>
        public override string Label
        {
            // A null or empty custom label falls back to the signal's label, or to empty text when
            // there is no signal, so assigning an empty string brings back the signal label.
            get
            {
                // check if there's a custom label
                if (string.IsNullOrEmpty(base.Label))
                {
                    // if not then the signal label
                    if (this.Signal != null)
                        return Signal.Info.Label;
                    else
                        return string.Empty;
                }
                return base.Label;
            }
            set
            {
                base.Label = value;
            }
        }

        /// <summary>
        /// Retrieve the owning signal for this column.
        /// </summary>
        public ISignal Signal
        {
            get { return this.Tag as ISignal; }
        }
        #endregion

        #region Methods...
        public override object GetRawValue(int rowIdx)
        {
            if (!Manager.IsValidRow(rowIdx))
            {
                // Rows that fail the manager's validity check come back as NaN, which
                // GetFormattedValues renders as an empty cell.
                return double.NaN;
            }
            return Manager.GetValue(Signal, rowIdx);
        }

        /// <summary>
        /// Returns one string for a single value and one string per sample for an array result; an
        /// empty array gives an empty array.
        /// </summary>
        public override string[] GetFormattedValues(int rowIdx)
        {
            string val = string.Empty;
            // This Missing text survives only when the raw value is neither a double nor an array,
            // such as null; a NaN value replaces it with empty text.
            if (Tag == null)
                val = Resources.Strings.Missing;
            object value = GetRawValue(rowIdx);

            if (value != null)
            {
                // Handle double result
                if (value is double)
                {
                    double valu = (double)value;
                    if (double.IsNaN(valu))
                        val = string.Empty;
                    else
                    {
                        // For example, with a scale factor of 1000 a raw 2500 becomes 2.5 before
                        // formatting.
                        valu = ScaleValue(valu);
                        val = valu.ToString(_numberFormat.NumberFormatString);
                    }                    
                }
                // Handle multisample result
                else if (value is double[])
                {
                    double[] valu = (double[])value;
                    string[] retval = new string[valu.Length];
                    if (valu.Length > 0)
                    {
                        for (int idx = 0; idx < valu.Length; idx++)
                        {
                            var v = ScaleValue(valu[idx]);
                            retval[idx] = v.ToString(_numberFormat.NumberFormatString);
                        }
                    }
                    return retval;
                }
            }
            return new[] { val };
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            if (Tag != null)
            {
                this._textFormat.GenerateDescription(writer);
                this._numberFormat.GenerateDescription(writer);

                writer.WriteElementString("SignalDescription", (Tag as ISignal).GetXMLDescription());
            }
        }

        /// <summary>
        /// Reads the SignalDescription child of the document element and returns null without it.
        /// The rebuilt column has an empty name, so its Label shows the signal's own label.
        /// </summary>
        internal static Column CreateColumn(XmlDocument document, DataSheet sheet)
        {
            // lets pull out the documentElement
            XmlNode n = document.DocumentElement;
            if (n["SignalDescription"] != null)
            {
                ISignal signal = sheet.Workspace.Recording.Signals.Create(n["SignalDescription"].InnerText);
                return new SignalColumn(string.Empty, signal, sheet.Model);
            }
            return null;
        }
        #endregion

        #region SignalGridColumn Implementation...

        /// <summary>
        /// Overridden.
        /// </summary>
        public override bool NeedsEpochDuration
        {
            get { return true; }
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        public override Type DataType
        {
            get { return typeof(double); }
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        protected override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // Only an ISignal value replaces Tag; a missing or other-typed entry leaves the
                // current signal in place.
                if (properties.ValueExists("Signal") && properties["Signal"] is ISignal)
                {
                    Tag = properties["Signal"];
                }
            }
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        protected override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["Signal"] = Tag;
            }
        }

        #endregion
        public double ScaleValue(double value)
        {
            return value / GetUnitScaling(_numberFormat.DisplayScale);
        }
    }


}
