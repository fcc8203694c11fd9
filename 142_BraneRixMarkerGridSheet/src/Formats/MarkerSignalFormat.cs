/*
 * Holds a column's signal choice and the reduction applied to it, and moves both between the live
 * object, an XML description and a PropertyBag. The XML form stores the signal as its
 * GetXMLDescription text and the reduction by enum name. Reading it back looks the signal up in
 * the workspace recording by that text and parses the name. The property setters raise no
 * notification, so callers such as MarkerSignalFormatUI raise it themselves after assigning.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.MarkerGridSheet;
using System.Xml;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// MarkerSignalFormat handles generating statistical values
    /// and the descriptor for the column formats.
    /// </summary>
    /// 
    public class MarkerSignalFormat : MarkerFormat
    {
        #region Private Members
        /// <summary>
        /// Null until a signal is assigned; GenerateDescription then leaves out the Signal element.
        /// </summary>
        private ISignal _signal;
        private NumberProcessing _numberProcessing;
        #endregion

        #region Enumerations

        /// <summary>
        /// MarkerSignalFormatUI maps drop-down positions straight to these values by integer cast,
        /// so the member order must match the order of its item list. A new format defaults to
        /// Average, value 0.
        /// </summary>
        public enum NumberProcessing
        {
            Average,
            Minimum,
            Maximum,
            PeakToPeak,
            StandardDeviation,
            Variance,
            RootMeanSquare,
            Sum,
        }
        #endregion
        #region Construction
        public MarkerSignalFormat()
        {
        }
        #endregion

        #region Properties
        public ISignal Signal
        {
            get { return _signal; }
            set { _signal = value; }
        }
        public NumberProcessing Processing
        {
            get { return _numberProcessing; }
            set { _numberProcessing = value; }
        }
        #endregion

        #region The interface.
        /// <summary>
        /// Apply this format to another.
        /// </summary>
        /// <param name="format"></param>
        /// <seealso cref="IMarkerFormat"/>
        public override void Apply(MarkerFormat format)
        {
            if (format is MarkerSignalFormat)
            {
                MarkerSignalFormat formulaFormat = format as MarkerSignalFormat;
                _signal = formulaFormat.Signal;
                _numberProcessing = formulaFormat.Processing;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Used by the Format to generate the description for the column.
        /// </summary>
        /// <param name="writer">the <see cref="XmlWriter"/> to write the
        /// description to.</param>
        /// <seealso cref="SignalSheetColumnFormat.ToString()"/>
        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(this.GetType().Name);
            if (Signal != null)
                writer.WriteElementString("Signal", Signal.GetXMLDescription());
            
            // Written by name, for example "PeakToPeak", which InitializeFromDescription parses
            // back.
            writer.WriteElementString("NumberProcessing", _numberProcessing.ToString());

            writer.WriteEndElement();
        }

        /// <summary>
        /// Initializes from description.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="sheet">The sheet.</param>
        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            if (node != null)
            {
                // The signal is resolved only when the workspace has a recording; otherwise the
                // current signal stays.
                if (node["Signal"] != null && sheet.Workspace.Recording != null)
                    _signal = sheet.Workspace.Recording.Signals[node["Signal"].InnerText];

                // Enum.Parse matches the stored name, and text that names no member makes it
                // throw.
                if (node["NumberProcessing"] != null)
                    _numberProcessing = (NumberProcessing)Enum.Parse(typeof(NumberProcessing), node["NumberProcessing"].InnerText);

                RaisePropertyChanged();
            }
        }
        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["Signal"] = _signal;
                properties["NumberProcessing"] = _numberProcessing;
            }
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // Each entry replaces its field only when it is present with the expected type.
                // The notification is raised even if neither field was replaced.
                if (properties.ValueExists("Signal") && properties["Signal"] is ISignal)
                {
                    _signal = (ISignal)properties["Signal"];
                }
                if (properties.ValueExists("NumberProcessing") && properties["NumberProcessing"] is NumberProcessing)
                {
                    _numberProcessing = (NumberProcessing)properties["NumberProcessing"];
                }
                RaisePropertyChanged();
            }
        }
        #endregion
    }
}
