/*
 * Captures a workspace's signal and overview sheets as SheetModel objects, turns them into bytes
 * with BinaryFormatter, and rebuilds sheets from them. The constructor that takes live sheets
 * orders them by ViewIndex and also builds link records between signal sheets. The byte-array
 * constructor reads a stored instance through a fallback binder and keeps only its sheet list.
 * Restore closes the current signal and overview sheets, recreates them from the models, records
 * each signal sheet's time window span and re-selects the previously active sheet.
 * RestoreSheetSize reapplies those spans, so it only has an effect after a Restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.IO;
using BraneRix.Statistics;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    [Serializable()]
    public class WorkspaceSheetsModel
    {
        /// <summary>
        /// Filled by Restore and read by RestoreSheetSize; it is cleared at the start of each
        /// Restore.
        /// </summary>
        private readonly IDictionary<ISignalSheet, TimeSpan> _signalSheetTimeSpan = new Dictionary<ISignalSheet, TimeSpan>();
        private List<SheetModel> _sheets = new List<SheetModel>();

        public WorkspaceSheetsModel()
        {
        }

        public WorkspaceSheetsModel(ISheets sheets)
            : this(sheets.ToArray())
        {
        }

        public WorkspaceSheetsModel(IEnumerable<ISheet> sheets)
            : this()
        {
            // Models are stored in ViewIndex order, and Restore recreates sheets in the same
            // order.
            var sheetList = sheets.OrderBy(x=>x.ViewIndex).ToList();
            foreach (var sheet in sheetList)
            {
                // Only signal and overview sheets are kept, and a sheet whose GetModel returns
                // null is dropped.
                if (sheet.Plugin.Category != SheetCategory.SignalSheet && sheet.Plugin.Category != SheetCategory.OverviewSheet) continue;
                SheetModel model = sheet.GetModel();

                if (model != null)
                {
                    _sheets.Add(model);
                }
            }
            // The full sequence is passed here, but only ISignalSheet entries take part in links.
            SheetLinks = CompileSheetLinks(sheets);
        }

        /// <summary>
        /// Each link pairs the BasedOnSheet ids of two signal sheets. For example, if sheet A (base
        /// a) links to B with Right true, a new link gets Sheet2Id = a. When B (base b) then links
        /// to A, the lookup for a finds that link, Sheet1Id is empty, so it becomes b with
        /// IsVertical false.
        /// </summary>
        private List<SheetLinkModel> CompileSheetLinks(IEnumerable<ISheet> sheets)
        {
            var links = new List<SheetLinkModel>();

            var signalSheets = sheets.Where(s => s is ISignalSheet).Select(s => s as ISignalSheet);

            foreach (var signalViewSheet in signalSheets)
            {
                // The null-conditional skips sheets with no SheetLink as well as those with an
                // empty SheetId.
                if (string.IsNullOrEmpty(signalViewSheet.SheetLink?.SheetId))
                    continue;
                // SheetId must be a Guid string, or the Guid constructor throws.
                var baseofLinkedGuid =
                    FindBaseOfSheetWithGivenSheetGuid(new Guid(signalViewSheet.SheetLink.SheetId), signalSheets);
                var link = links.Where(l => l.Sheet1Id == baseofLinkedGuid || l.Sheet2Id == baseofLinkedGuid)
                    .FirstOrDefault();
                if (link != null)
                {
                    // The other side is already set, so this sheet fills Sheet2Id, and IsVertical
                    // becomes the inverse of its Right flag.
                    if (link.Sheet1Id != Guid.Empty)
                    {
                        link.Sheet2Id = signalViewSheet.BasedOnSheet;
                        link.IsVertical = !signalViewSheet.SheetLink.Right;
                    }
                    else
                    {
                        link.Sheet1Id = signalViewSheet.BasedOnSheet;
                        link.IsVertical = false;
                    }
                }
                else
                {
                    link = new SheetLinkModel();
                    if (signalViewSheet.SheetLink.Right)
                    {
                        link.Sheet2Id = signalViewSheet.BasedOnSheet;
                    }
                    else
                    {
                        link.Sheet1Id = signalViewSheet.BasedOnSheet;
                    }

                    link.IsVertical = false;

                    links.Add(link);
                }
            }
            return links;
        }

        /// <summary>
        /// Returns Guid.Empty when no signal sheet has that SheetGuid, and Guid.Empty then matches
        /// any link whose side is still unset.
        /// </summary>
        private Guid FindBaseOfSheetWithGivenSheetGuid(Guid sheetGuid, IEnumerable<ISignalSheet> sheets)
        {
            return sheets.Where(s => s.SheetGuid == sheetGuid).Select(s => s.BasedOnSheet).FirstOrDefault();
        }

        public WorkspaceSheetsModel(byte[] serializedBlobData, ISheetPlugin[] sheets)
            : this()
        {
            // Null data leaves an instance with no sheets.
            if (serializedBlobData == null) return;
            Stream stream = new MemoryStream(serializedBlobData);
            try
            {
                // The Simple assembly format records assembly names without version details.
                var bf = new BinaryFormatter {AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple};
                var fallback = new SerializationFallbackBinder();
                fallback.AddAssembly(Assembly.GetExecutingAssembly());
                fallback.AddAssembly(typeof(PropertyBag).Assembly);
                fallback.AddAssembly(typeof(SheetModel).Assembly);
                fallback.AddAssembly(typeof (SheetViewModel).Assembly);
                foreach (var sheet in sheets)
                {
                    // A plugin whose SheetType throws is skipped, and the remaining plugins are
                    // still registered.
                    try
                    {
                        if (sheet.SheetType != null)
                            fallback.AddAssembly(sheet.SheetType.Assembly);
                    }
                    catch
                    {
                    }
                }
                bf.Binder = fallback;
                // Only the deserialized sheet list is taken over. If the result is not a
                // WorkspaceSheetsModel, the list stays empty. Exceptions propagate after the
                // stream is closed.
                var wsSheetsModel = bf.UnsafeDeserialize(stream, null) as WorkspaceSheetsModel;
                if (wsSheetsModel != null) _sheets = wsSheetsModel._sheets;
            }
            finally
            {stream.Close();
            }
        }

        #region Properties
        public List<SheetModel> Sheets
        {
            get
            {
                // Returns a new list, so callers cannot change the stored list, although the
                // SheetModel items are shared.
                return _sheets.ToList();
            }
        }

        /// <summary>
        /// Only the constructor that takes live sheets assigns this.
        /// </summary>
        public List<SheetLinkModel> SheetLinks { get; }
        #endregion Properties

        #region Public Methods Save
        public Byte[] Save()
        {
            MemoryStream stream = new MemoryStream();
            try
            {
                var bf = new BinaryFormatter { AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple };
                // The whole instance is serialized, including the links and the span dictionary.
                bf.Serialize(stream, this);
                return stream.ToArray();
            }
            finally
            {
                stream.Flush();
                stream.Close();
            }
        }
        #endregion Public Methods Save

        #region Public Methods Restore
        public void Restore(IWorkspace workspace, bool restoreNames)
        {
            var sheets = new List<SheetModel>(_sheets);
            _signalSheetTimeSpan.Clear();
            // A snapshot is taken so that closing sheets does not change the collection being
            // enumerated.
            var workspaceSheets = new List<ISheet>(workspace.Sheets);
            // The active sheet's id is captured before it is closed below.
            var activeSheetGuid =  workspace.ActiveSheet?.SheetGuid ?? Guid.Empty;
            foreach (ISheet sheet in workspaceSheets)
            {
                if (sheet.Plugin.Category != SheetCategory.SignalSheet && sheet.Plugin.Category != SheetCategory.OverviewSheet) continue;
                workspace.Sheets.Close(sheet); // remove the sheets and UI controls
            }

            // Restore signal sheets
            foreach (SheetModel model in sheets)
            {
                ISheet sheet = model.CreateSheet(workspace, false);

                if (sheet != null)
                {
                    // The sheet is added before RestoreSheet runs. If restoring throws, the sheet
                    // is closed again and the loop continues with the next model.
                    workspace.Sheets.Add(sheet, false);
                    try
                    {
                        model.RestoreSheet(sheet, true, false, restoreNames);
                        var sheetSheetSheet = sheet as ISignalSheet;
                        if (sheetSheetSheet != null)
                        {
                            _signalSheetTimeSpan.Add(sheetSheetSheet, sheetSheetSheet.TimeAxis.WindowSpan);
                        }
                    }
                    catch
                    {
                        workspace.Sheets.Close(sheet);
                    }
                }
            }

            // restore last open page
            if (activeSheetGuid != Guid.Empty)
            {
                // A recreated sheet must carry the stored SheetGuid to be selected; if none
                // matches, ActiveSheet becomes null.
                workspace.ActiveSheet = workspace.Sheets.FirstOrDefault(x => x.SheetGuid.CompareTo(activeSheetGuid) == 0);
                if (workspace.ActiveSheet != null && workspace.ActiveSheet.Control != null) workspace.ActiveSheet.Control.Refresh();
            }
        }

        /// <summary>
        /// Writes back the window spans captured in the last Restore, overriding any span set while
        /// the sheets were being restored.
        /// </summary>
        public void RestoreSheetSize(IWorkspace workspace)
        {
            foreach (var item in _signalSheetTimeSpan)
            {
                item.Key.TimeAxis.WindowSpan = item.Value;
            }
        }
        #endregion Public Methods
    }
}
