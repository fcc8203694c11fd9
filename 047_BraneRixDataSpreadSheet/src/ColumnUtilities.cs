/*
 * Rebuilds columns from the XML that Column.GetDescription writes. The root element's name selects
 * a factory from a table filled once in the static constructor, and the factory creates the column
 * in its default state. Each child element whose name matches a known format type then initialises
 * the matching format the column already holds. Any failure yields null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Lorvitor.ApplicationModel;
using System.Diagnostics;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Delegate used to create a column from a description
    /// </summary>
    internal delegate Column CreateColumnCallback(XmlDocument document, DataSheet sheet);

    internal static class ColumnUtilities
    {
        #region Member Variables
        /// <summary>
        /// Keys are class names, matching the root element that Column.GetDescription writes from
        /// GetType().Name; a column class without an entry here is not rebuilt by CreateColumn.
        /// </summary>
        private static Dictionary<string, CreateColumnCallback> _createColumnCallbacks;
        /// <summary>
        /// Candidates for matching child element names in InitializeFormatters; a format type not
        /// listed here is skipped when reading.
        /// </summary>
        private static List<Type> _formatterTypes;
        #endregion // Member Variables

        #region Construction
        static ColumnUtilities()
        {
            _createColumnCallbacks = new Dictionary<string, CreateColumnCallback>();
            _formatterTypes = new List<Type>();

            // Add column callbacks
            _createColumnCallbacks.Add(typeof(SignalColumn).Name, SignalColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(FormulaColumn).Name, FormulaColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerColumn).Name, MarkerColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(ScoringColumn).Name, ScoringColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(TimeStampColumn).Name, TimeStampColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(EpochNumberColumn).Name, EpochNumberColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(BoutColumn).Name, BoutColumn.CreateColumn);

            // Add format types
            _formatterTypes.Add(typeof(FormulaFormat));
            _formatterTypes.Add(typeof(IdentityFormat));
            _formatterTypes.Add(typeof(MarkerFormat));
            _formatterTypes.Add(typeof(NumberFormat));
            _formatterTypes.Add(typeof(ScoringFormat));
            _formatterTypes.Add(typeof(TextFormat));
            _formatterTypes.Add(typeof(TimeStampFormat));
            _formatterTypes.Add(typeof(BoutFormat));
            _formatterTypes.Add(typeof(DurationFormat));            
        }
        #endregion // Construction

        #region Column Utilities
        internal static Column CreateColumn(string description, DataSheet sheet)
        {
            try
            {
                Column column = null;

                XmlDocument doc = new XmlDocument();
                // Malformed XML throws here and ends in the catch, so the caller gets null.
                doc.LoadXml(description);

                // Hardcoded column names provide support for creating column types.
                if (_createColumnCallbacks.ContainsKey(doc.DocumentElement.Name))
                {
                    // An unknown root name leaves column null, and a factory may also return null;
                    // in both cases no formats are initialised.
                    column = _createColumnCallbacks[doc.DocumentElement.Name](doc, sheet);
                    if (column != null)
                    {
                        InitializeFormatters(column, doc.DocumentElement, sheet);
                    }
                }

                return column;
            }
            catch
            {
                // Failed to create the column?
                Debug.Assert(false);
                // Fall through.
            }
            // Apart from the debug assertion, any exception from parsing, a factory or a format is
            // swallowed and reported only as a null column.
            return null;
        }

        internal static void InitializeFormatters(Column column, XmlNode node, DataSheet sheet)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // Element names are compared with type names ignoring case under the current
                // culture, so an element named numberformat finds NumberFormat.
                var type = _formatterTypes.Find(type1 => string.Compare(type1.Name, childNode.Name, StringComparison.CurrentCultureIgnoreCase) == 0);
                // A format is initialised only if the column already has one of that type;
                // elements for other formats, and unknown elements, are ignored.
                if (type != null && column.HasFormat(type))
                {
                    column.GetFormat(type).InitializeFromDescription(childNode, sheet);
                }
            }
        }

        //
        // Hardcoded column names 
        //
        internal const string SignalColumnName = "SignalGrid.SignalColumn";
        internal const string MarkerColumnName = "SignalGrid.MarkerColumn";
        internal const string BoutColumnName = "SignalGrid.BoutColumn";
        internal const string TimeStampColumnName = "SignalGrid.TimeStampColumn";
        internal const string ScoringColumnName = "SignalGrid.ScoringColumn";
        internal const string FormulaColumnName = "SignalGrid.FormulaColumn";
        internal const string EpochNumberColumnName = "SignalGrid.EpochNumber";
        /// <summary>
        /// Returns a new array of the seven constants on each call; these strings differ from the
        /// class names used as factory keys.
        /// </summary>
        internal static string[] ColumnTypes
        {
            get
            {
                return new[]
                {
                    SignalColumnName,
                    MarkerColumnName,
                    BoutColumnName,
                    TimeStampColumnName,
                    ScoringColumnName,
                    FormulaColumnName,
                    EpochNumberColumnName
                };
            }
        }
        #endregion // Column Utilities
    }
}
