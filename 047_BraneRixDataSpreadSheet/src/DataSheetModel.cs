using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Xml.Serialization;
using Lorvitor.ApplicationModel.SheetModels;



namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Specific model for spreadsheets.
    /// </summary>
    [Serializable]
    public class DataSheetModel : DataSheetModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSheetModel"/> class.
        /// </summary>
        public DataSheetModel()
        {
            _sheetPluginID = "BraneRix.DataSpreadsheet";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSheetModel"/> class.
        /// </summary>
        /// <param name="sheet">The sheet.</param>
        /// <param name="epochDuration">Duration of the epoch.</param>
        /// <param name="isTimeSynched">if set to <c>true</c> [is time synched].</param>
        /// <param name="columnInfos">The column infos.</param>
        public DataSheetModel(DataSheet sheet, TimeSpan epochDuration, bool isTimeSynched, IEnumerable<ColumnInfo> columnInfos)
            : base(sheet, epochDuration, isTimeSynched, columnInfos)
        {
        }

        /// <summary>
        /// Restores the sheet to this model.
        /// </summary>
        /// <param name="sourceSheet">Source sheet.</param>
        /// <param name="fuzzyMatching">Fuzzy matching for channels.</param>
        /// <param name="applyOnlyLayout">Use the sheet templates layout properties only.</param>
        /// <param name="restoreNames">if set to <c>true</c> [restore names].</param>
        public override void RestoreSheet(ISheet sourceSheet, bool fuzzyMatching, bool applyOnlyLayout, bool restoreNames)
        {
            var sheet = (DataSheet)sourceSheet;
            sheet.BeginLoad();
            // Old columns are removed and the epoch duration is set before any column is created
            // and added.
            sheet.Model.RemoveAll();
            sheet.Model.EpochDuration = EpochDuration;
            sheet.IsTimeSynched = IsTimeSynched;
            if (Columns != null)
            {
                foreach (string descr in Columns)
                {
                    // A description that fails to create a column is skipped, and the remaining
                    // columns still load.
                    try
                    {
                        Column column = ColumnUtilities.CreateColumn(descr, sheet);
                        if (column != null)
                        {
                            sheet.Model.Add(column);
                        }
                    }
                    catch (Exception)
                    {
                        // if it fails it is probably since the channel could not be found, lets just ignore.
                    }
                }
            }

            // Widths are applied only when there is exactly one stored width per stored
            // description.
            if (ColumnWidths != null && Columns != null && ColumnWidths.Length == Columns.Length)
            {
                for (int i = 0; i < Columns.Length; i++)
                {
                    sheet.SetColumnWidth(i, ColumnWidths[i]);
                }
            }

            var templateSheet = sourceSheet as ITemplateSheet;
            // Template must parse as a GUID, since new Guid throws on other text. The blank grid
            // id is not recorded as a base sheet.
            if (templateSheet != null && !string.IsNullOrEmpty(Template) && new Guid(Template) != BraneRix.ComponentModel.Constants.Sheets.BlankSignalGridID)
            {
                templateSheet.BasedOnSheet = new Guid(Template);
            }

            sheet.EndLoad();
        }
    }
}
