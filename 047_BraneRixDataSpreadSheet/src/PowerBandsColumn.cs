/*
 * A numeric column tied to one signal, kept in Tag, whose row values come from the grid manager.
 * Label falls back to the signal's label, and values are rescaled by the number format's display
 * scale. The signal is carried in the XML description as its own XML text and in the property bag
 * under the key "Signal".
 */
using Lorvitor.ComponentModel;
using System;
using System.Drawing;
using System.Xml;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.DataSpreadSheet
{
    public class PowerBandsColumn : Column
    {
        #region Member Variables

        private TextFormat _textFormat;
        private NumberFormat _numberFormat;

        #endregion //Member Variables

        #region Construction

        /// <summary>
        /// The unit is taken from the signal at construction; with no signal it is empty.
        /// </summary>
        public PowerBandsColumn(string name, ISignal signal, SignalGridModel parent) :
            base(name, string.Empty, (signal == null) ? string.Empty : signal.Info.Unit, parent)
        {
            Tag = signal;

            _textFormat = new TextFormat();
            _textFormat.Alignment = StringAlignment.Far;
            AddFormat(_textFormat);

            _numberFormat = new NumberFormat();
            AddFormat(_numberFormat);

            Identity.UnitReadOnly = true;
        }

        #endregion //Construction

        #region Properties

        public override string Label
        {
            get
            {
                // An explicit label wins; otherwise the signal's label is shown, or nothing when
                // no signal is set.
                if (string.IsNullOrEmpty(base.Label))
                {
                    if(Signal == null)
                      return string.Empty;

                    return Signal.Info.Label;
                }
                return base.Label;
            }
            set { base.Label = value; }
        }

        public ISignal Signal
        {
            get
            {
                // Return the signal in tag for this format
                return Tag as ISignal;
            }
        }

        #endregion //Properties

        #region Column Overrides

        public override object GetRawValue(int rowIdx)
        {
            // Invalid rows give NaN without asking the manager; Manager must be set before any
            // valid row is read.
            return !Manager.IsValidRow(rowIdx)
                       ? double.NaN
                : Manager.GetValue(Signal, rowIdx);
        }

        public override string[] GetFormattedValues(int rowIdx)
        {
            var value = (double)GetRawValue(rowIdx);

            var formattedValue = string.Empty;
            // NaN shows as the "Missing" text only when no signal is attached; with a signal it is
            // an empty cell.
            if (double.IsNaN(value))
            {
                if (Tag == null)
                {
                    formattedValue = Resources.Strings.Missing;
                }
            }
            else
            {
                value /= GetUnitScaling(_numberFormat.DisplayScale);
                formattedValue = value.ToString(_numberFormat.NumberFormatString);
            }

            return new[] { formattedValue };
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            // Without a signal nothing is written, not even the formats; CreateColumns needs the
            // SignalDescription element, so it does not rebuild such a column.
            if (Tag != null)
            {
                _textFormat.GenerateDescription(writer);
                _numberFormat.GenerateDescription(writer);
                writer.WriteElementString("SignalDescription", (Tag as ISignal).GetXMLDescription());
            }
        }

        internal static Column CreateColumns(XmlDocument document, DataSheet sheet)
        {

            var rootNode = document.DocumentElement;
            // The recording's signal collection recreates the signal from the stored XML text;
            // without that element no column is made.
            if (rootNode["SignalDescription"] != null)
            {
                // Create the Signal from its description

                var signal = sheet.Workspace.Recording.Signals.Create(rootNode["SignalDescription"].InnerText);
                return new PowerBandsColumn(string.Empty, signal, sheet.Model);
            }

            return null;
        }

        public override bool NeedsEpochDuration
        {
            get { return true; }
        }

        public override Type DataType
        {
            get { return typeof(double); }
        }
        protected override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                if (properties.ValueExists("Signal"))
                {

                    // A value that is not an ISignal is ignored and the current signal is kept.
                    if (properties["Signal"] is ISignal)
                    {
                        Tag = properties["Signal"];
                    }
                }
            }
        }

        protected override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // Stores whatever Tag holds; InitializeFromProperties reads it back only if it is
                // an ISignal.
                properties["Signal"] = Tag;
            }
        }

        #endregion // Column Overrides
    }
}
