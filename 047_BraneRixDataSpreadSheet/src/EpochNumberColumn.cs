/*
 * A fixed system column that shows, for each row, the epoch number its model reports for that row,
 * as plain text with unit "#". It is rebuilt from XML in its default state, and ColumnUtilities
 * restores its text format afterwards.
 */
using System.Xml;
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataSpreadSheet
{
    public class EpochNumberColumn : Column
    {
        #region Member Variables

        private readonly TextFormat _textFormat;

        #endregion //Member Variables

        #region Construction

        public EpochNumberColumn(SignalGridModel parent)
            : base(
            "EpochNumber", 
            Resources.Strings.EpochNumberColumnLabel, 
            "#", 
            parent)
        {
            _textFormat = new TextFormat();
            AddFormat(_textFormat);

            //
            // Default visual settings
            //
            Identity.IdentifierReadOnly = true;  // This is a system column
            Identity.UnitReadOnly = true;        // Always count
            Identity.LabelReadOnly = false;      // User can change
        }

        #endregion //Construction

        #region Column Overrides

        /// <summary>
        /// Needs no Manager; the parent model resolves the row.
        /// </summary>
        public override object GetRawValue(int rowIdx)
        {
            return Parent.EpochNumberFromRowIndex(rowIdx);
        }

        /// <summary>
        /// There is no number format here, so no display scaling is applied; the value is printed
        /// with ToString as is.
        /// </summary>
        public override string[] GetFormattedValues(int rowIdx)
        {
            var value = GetRawValue(rowIdx);
            return new[] {value.ToString()};
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _textFormat.GenerateDescription(writer);
        }

        /// <summary>
        /// The XML is ignored here; the formats are read back afterwards.
        /// </summary>
        internal static Column CreateColumn(XmlDocument document, DataSheet sheet)
        {
            return new EpochNumberColumn(sheet.Model);
        }

        public override bool NeedsEpochDuration
        {
            get { return true; }
        }

        public override Type DataType
        {
            get { return typeof(int); }
        }

        #endregion // Column Overrides
     }
}
