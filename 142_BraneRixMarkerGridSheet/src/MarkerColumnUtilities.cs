/*
 * Recreates marker columns from the XML descriptions written by MarkerColumn.GetDescription. The
 * static constructor registers a factory for each column class under its bare class name, and
 * lists the format types that can appear in a description. CreateColumn picks the factory from the
 * root element's name. InitializeFormatters then lets each child element configure the column's
 * format of the matching type. Any failure while parsing or building yields null instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BraneRix.MarkerGridSheet.Formats;
using Lorvitor.SystemUtilities;

namespace BraneRix.MarkerGridSheet {
    static class MarkerColumnUtilities {
        #region · Column types ·

        /// <summary>
        /// Keys are bare class names such as "MarkerStatisticsColumn", matching the root element
        /// name that GetDescription writes.
        /// </summary>
        private static readonly Dictionary<string, CreateColumnCallback> _createColumnCallbacks;
        /// <summary>
        /// Child element names in a description are matched against these type names.
        /// </summary>
        private static readonly List<Type> _formatterTypes;

        static MarkerColumnUtilities() {
            _createColumnCallbacks = new Dictionary<string, CreateColumnCallback>();
            _formatterTypes = new List<Type>();

            _createColumnCallbacks.Add(typeof(MarkerDurationColumn).Name, MarkerDurationColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerEndEpochColumn).Name, MarkerEndEpochColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerEndTimeColumn).Name, MarkerEndTimeColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerInfoColumn).Name, MarkerInfoColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerStartEpochColumn).Name, MarkerStartEpochColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerStartTimeColumn).Name, MarkerStartTimeColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerStatisticsColumn).Name, MarkerStatisticsColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerSignalColumn).Name, MarkerSignalColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerFormulaColumn).Name, MarkerFormulaColumn.CreateColumn);
            _createColumnCallbacks.Add(typeof(MarkerScoringColumn).Name, MarkerScoringColumn.CreateColumn);

            _formatterTypes.Add(typeof(MarkerIdentityFormat));
            _formatterTypes.Add(typeof(MarkerInfoFormat));
            _formatterTypes.Add(typeof(MarkerNumberFormat));
            _formatterTypes.Add(typeof(MarkerTextFormat));
            _formatterTypes.Add(typeof(MarkerTimeFormat));
            _formatterTypes.Add(typeof(MarkerStatisticsFormat));
            _formatterTypes.Add(typeof(MarkerSignalFormat));
            _formatterTypes.Add(typeof(MarkerFormulaFormat));
            _formatterTypes.Add(typeof(MarkerScoringFormat));
            _formatterTypes.Add(typeof(MarkerDurationFormat));
        }

        /// <summary>
        /// These identifiers are what ColumnTypes returns, and they differ from the bare class
        /// names that CreateColumn looks up.
        /// </summary>
        internal const string MarkerDurationColumnName = "MarkerGrid.MarkerDurationColumn";
        internal const string MarkerEndEpochColumnName = "MarkerGrid.MarkerEndEpochColumn";
        internal const string MarkerEndTimeColumnName = "MarkerGrid.MarkerEndTimeColumn";
        internal const string MarkerInfoColumnName = "MarkerGrid.MarkerInfoColumn";
        internal const string MarkerStartEpochColumnName = "MarkerGrid.MarkerStartEpochColumn";
        internal const string MarkerStartTimeColumnName = "MarkerGrid.MarkerStartTimeColumn";
        internal const string MarkerStatisticsColumnName = "MarkerGrid.MarkerStatisticsColumn";
        internal const string MarkerSignalColumnName = "MarkerGrid.MarkerSignalColumn";
        internal const string MarkerFormulaColumnName = "MarkerGrid.MarkerFormulaColumn";
        internal const string MarkerScoringColumnName = "MarkerGrid.MarkerScoringColumn";


        #endregion

        internal static MarkerColumn CreateColumn(string description, MarkerGridSheet sheet) {
            try {
                MarkerColumn column = null;
                XmlDocument document = new XmlDocument();
                document.LoadXml(description);
                // The dictionary lookup is case-sensitive, so a root element that is not exactly a
                // registered class name produces null.
                if (null != document.DocumentElement && _createColumnCallbacks.ContainsKey(document.DocumentElement.Name)) {
                    column = _createColumnCallbacks[document.DocumentElement.Name](document, sheet);
                    if (null != column) {
                        // Factories build columns with default formats, for instance
                        // MarkerStatisticsColumn.CreateColumn ignores the document, so the stored
                        // settings are applied only by this step.
                        InitializeFormatters(column, document.DocumentElement, sheet);
                    }
                }
                // Callers must handle a null result, which comes from an unknown root element, a
                // factory returning null, or any exception.
                return column;
                // ReSharper disable EmptyGeneralCatchClause
            } catch {
            }
              // ReSharper restore EmptyGeneralCatchClause
            return null;
        }

        internal static void InitializeFormatters(MarkerColumn column, XmlNode node, MarkerGridSheet sheet) {
            foreach (XmlNode childNode in node.ChildNodes) {
                if (childNode != null) {
                    // Matching is case-insensitive under the current culture. Elements that name
                    // no known type, or a type the column does not hold, are skipped.
                    Type formatterType = _formatterTypes.Find(type => string.Compare(type.Name, childNode.Name, StringComparison.CurrentCultureIgnoreCase) == 0);
                    if (formatterType != null && column.HasFormat(formatterType)) {
                        column.GetFormat(formatterType).InitializeFromDescription(childNode, sheet);
                    }
                }
            }
        }

        internal static string[] ColumnTypes {
            get {
                // Returns a new array on every call, always in this order.
                return new[] {
                    MarkerDurationColumnName, 
                    MarkerEndEpochColumnName, 
                    MarkerEndTimeColumnName, 
                    MarkerInfoColumnName, 
                    MarkerStartEpochColumnName, 
                    MarkerStartTimeColumnName,
                    MarkerStatisticsColumnName,
                    MarkerSignalColumnName,
                    MarkerFormulaColumnName,
                    MarkerScoringColumnName
                };
            }
        }
    }
}
