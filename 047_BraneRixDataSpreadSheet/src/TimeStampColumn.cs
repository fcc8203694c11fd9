using System;
using System.Xml;



namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Times stamp column for time column showing real time in hh:mm:ss.
    /// </summary>
    public class TimeStampColumn : Column
    {
        private readonly TextFormat        _textFormat ;
        private readonly TimeStampFormat   _timeStampFormat;
        private readonly DurationFormat   _durationFormat;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent signal grid model.</param>
        public TimeStampColumn(SignalGridModel parent)
            : base("TimeStamp", Resources.Strings.TimeStampColumnLabel, string.Empty, parent)
        {
            _textFormat = new TextFormat() ;
            AddFormat(_textFormat) ;

            _timeStampFormat = new TimeStampFormat() ;
            AddFormat(_timeStampFormat);

            _durationFormat = new DurationFormat()    ;
            AddFormat(_durationFormat)                ;

            // Identifier, label and unit are fixed. The unit follows the time format in
            // OnPropertiesChanged.
            Identity.IdentifierReadOnly = true ;
            Identity.UnitReadOnly       = true ;
            Identity.LabelReadOnly      = true ;
        }

        #region Overrides

        /// <summary>
        /// Called when properties changed.
        /// </summary>
        protected override void OnPropertiesChanged()
        {
            // Only seconds mode has a unit; clock formats show none.
            if (_timeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.Seconds)
            {
                Identity.Unit = _durationFormat.Unit ;
            }
            else
            {
                Identity.Unit = string.Empty;
            }
        }

        /// <summary>
        /// Gets the raw value associated with the given row.
        /// </summary>
        /// <param name="rowIdx">Index of the row.</param>
        /// <returns>Time series value.</returns>
        public override object GetRawValue(int rowIdx)
        {

            if (_timeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.Seconds)
            {
                // This returns a double: seconds for the row times the duration scaling. 90 s with
                // a scaling of 1/60 gives 1.5.
                return Manager.SecondsFromRowindex(rowIdx) * _durationFormat.Scaling;
            }
            // All clock formats return a DateTime. DataType mirrors this split.
            return Manager.TimeFromRowIdx(rowIdx);
        }

        /// <summary>
        /// Gets the formatted values associated with the column and row. For grid
        /// for example, the formated values
        /// are obtained as strings using an appropriate number of digits.
        /// </summary>
        /// <param name="rowIdx">Row index.</param>
        /// <returns>An array of strings with the formatted values.</returns>
        public override string[] GetFormattedValues(int rowIdx)
        {
            object value = GetRawValue(rowIdx);
            string formatted;
            // The value type follows the same mode check as GetRawValue, so anything other than
            // DateTime is the seconds double.
            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
              
                if (_timeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.CustomTime)
                {
                    // DateTime.ToString throws FormatException on an invalid custom format string.
                    // The cell then shows an error text instead.
                    try
                    {
                        formatted = dt.ToString(_timeStampFormat.CustomTimeFormat);
                    }
                    catch
                    {
                        formatted = Resources.Strings.WrongTimeFormatError;
                    }
                }
                else if (_timeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.FullTime)
                {
                    // Both this and ToLongTimeString use the current culture.
                    formatted = dt.ToString() ;
                }
                else
                {
                    // LongTime and any other non-custom, non-full format land here.
                    formatted = dt.ToLongTimeString();
                }
            }
            else
            {
                formatted = ((double)value).ToString(_durationFormat.FormatString);
            }

            return new string[] { formatted };
        }

        /// <summary>
        /// Appends the column specific XML description to the given       
        /// <see cref="XmlTextWriter"/>.
        /// </summary>
        /// <param name="writer">The XmlTextWriter</param>
        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _textFormat.GenerateDescription(writer) ;
            _timeStampFormat.GenerateDescription(writer);
            _durationFormat.GenerateDescription(writer);
        }

        internal static Column CreateColumn(XmlDocument document, DataSheet sheet)
        {
            return new TimeStampColumn(sheet.Model);
        }

        #endregion
        /// <summary>
        /// Returns a value indicating whether this instance needs epoch duration.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance needs epoch duration; otherwise, <c>false</c>.
        /// </value>
        public override bool NeedsEpochDuration
        {
            get { return true; }
        }

        /// <summary>
        /// Data type of the columns in the spreadsheet. Due to genericity, the data types
        /// has to be accessed dynamically. This returns the static type of the data and
        /// not the concrete type of the underlying object. 
        /// If unknown an empty string be be returned.
        /// </summary>
        public override Type DataType
        {
            get {
                if (_timeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.Seconds)
                {
                    return typeof(double);
                }
                return typeof(System.DateTime); 
            }
        }

    }
}
