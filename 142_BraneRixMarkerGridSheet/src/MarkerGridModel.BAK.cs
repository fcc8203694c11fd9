/*
 * Serializable saved settings of a marker grid sheet. RestoreSheet applies them to a live sheet:
 * after the base restore it clears the sheet, then sets merging, marker types, columns rebuilt
 * from their XML descriptions, column widths, the template and the extend options. Marker types
 * and columns that fail to parse are skipped, leaving the rest to load.
 */
using System;
using Constants = BraneRix.ComponentModel.Constants;
using System.Collections.Generic;

using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.SheetModels;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.MarkerGridSheet
{
    /// <summary>
    /// Holds the marker grid settings in the form used by the base model; RestoreSheet pushes them
    /// onto a MarkerGridSheet.
    /// </summary>
    [Serializable]
    public class MarkerGridModel : MarkerGridModelBase
    {
        public MarkerGridModel()
        {
            // PluginID is readonly, so the plugin sets it during Model object initialization
            _sheetPluginID = "BraneRix.MarkerGridSheet";
        }

        public MarkerGridModel(MarkerGridSheet sheet, bool mergeMarkers, bool extendMarkers, string extendAfter, string extendBefore, IEnumerable<string> markerTypes, IEnumerable<ColumnInfo> columnInfos)
            : base(sheet, mergeMarkers, extendMarkers, extendAfter, extendBefore, markerTypes, columnInfos)
        { }

        public override void RestoreSheet(ISheet sourceSheet, bool fuzzyMatching, bool applyOnlyLayout, bool restoreSheetName)
        {
            base.RestoreSheet(sourceSheet, fuzzyMatching, applyOnlyLayout, restoreSheetName);

            // Throws InvalidCastException if the source sheet is not a MarkerGridSheet.
            MarkerGridSheet sheet = (MarkerGridSheet)sourceSheet;

            sheet.BeginLoad();

            sheet.Clear();

            sheet.Model.MergeMarkers = MergeMarkers;


            // A null list leaves the sheet's marker types unchanged, while strings that fail to
            // parse are dropped from the new list.
            if (MarkerTypes != null)
            {
                List<MarkerType> markerTypeList = new List<MarkerType>();
                foreach (string markerType in MarkerTypes)
                {
                    try
                    {
                        markerTypeList.Add(MarkerType.Parse(markerType));
                    }
                    catch
                    {
                    } // swallow exceptions
                }

                sheet.Model.MarkerTypes = markerTypeList.ToArray();
            }

            if (Columns != null)
            {
                // Each entry is an XML description; CreateColumn returns null for unreadable ones,
                // and those are not added.
                foreach (string description in Columns)
                {
                    try
                    {
                        var column = MarkerColumnUtilities.CreateColumn(description, sheet);
                        if (null != column)
                        {
                            sheet.Add(column);
                        }
                    }
                    catch
                    {
                    }// swallow exceptions
                }
            }

            // Widths are applied by position, and only when there is exactly one width per stored
            // description.
            if (ColumnWidths != null && Columns != null && ColumnWidths.Length == Columns.Length)
            {
                for (int column = 0; column < Columns.Length; column++)
                {
                    sheet.SetColumnWidth(column, ColumnWidths[column]);
                }
            }

            ITemplateSheet templateSheet = sourceSheet as ITemplateSheet;
            // The blank marker grid ID is not recorded as a base sheet, and a Template string that
            // is not GUID text makes new Guid throw here.
            if (null != templateSheet && !string.IsNullOrEmpty(Template) && new Guid(Template) != Constants.Sheets.BlankMarkerGridID)
            {
                templateSheet.BasedOnSheet = new Guid(Template);
            }

            double extendAfter;
            // Parsing uses the invariant culture, so "0.5" is read the same in any locale; empty
            // or unparsable text keeps the sheet's current value.
            if (!string.IsNullOrEmpty(ExtendAfter) && DoubleUtils.TryParseInvariant(ExtendAfter, out extendAfter))
            {
                sheet.Model.ExtendAfter = extendAfter;
            }

            double extendBefore;
            if (!string.IsNullOrEmpty(ExtendBefore) && DoubleUtils.TryParseInvariant(ExtendBefore, out extendBefore))
            {
                sheet.Model.ExtendBefore = extendBefore;
            }

            sheet.Model.ExtendMarkers = ExtendMarkers;
        }
    }
}
