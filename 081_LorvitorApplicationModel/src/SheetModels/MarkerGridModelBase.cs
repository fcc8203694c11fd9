/*
 * Serializable sheet model that stores a marker grid's configuration: the marker types it shows,
 * its column captions with their widths, and the merge and extend options. The full constructor
 * copies these from a sheet and its column infos, and the public properties expose them for
 * serialization. The array properties return copies of the backing lists, and their setters clear
 * and refill those same lists, so edits to a returned array never reach the model.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ApplicationModel.SheetModels
{
    [Serializable]
    public class MarkerGridModelBase : SheetModel
    {
        protected readonly List<string> _columns = new List<string>();
        protected readonly List<string> _markers = new List<string>();
        protected List<int> _columnWidths = new List<int>();
        protected bool _mergeMarkers;
        protected string _template;
        protected string _extendBefore;
        protected string _extendAfter;
        protected bool _extendMarkers;

        /// <summary>
        /// Leaves every list empty and every option at its default, for serializers that create the
        /// object before setting its properties.
        /// </summary>
        public MarkerGridModelBase()
        {

        }

        public MarkerGridModelBase(ISheet sheet, bool mergeMarkers, bool extendMarkers, string extendAfter, string extendBefore, IEnumerable<string> markerTypes, IEnumerable<ColumnInfo> columnInfos)
            : base (sheet)
        {
            // Template stays null unless the sheet is a template sheet based on a non-empty sheet
            // id, in which case that id is stored in string form.
            var templateSheet = sheet as ITemplateSheet;
            if (templateSheet != null)
            {
                if (templateSheet.BasedOnSheet != Guid.Empty)
                {
                    _template = templateSheet.BasedOnSheet.ToString();
                }
            }

            _mergeMarkers = mergeMarkers;
            _extendMarkers = extendMarkers;
            _extendAfter = extendAfter;
            _extendBefore = extendBefore;
            _markers.AddRange(markerTypes);

            // Captions and widths are appended in pairs, so index i of Columns matches index i of
            // ColumnWidths. The separate setters do not keep that pairing.
            foreach (var columnInfo in columnInfos)
            {
                _columns.Add(columnInfo.Description);
                _columnWidths.Add(columnInfo.Width);
            }
        }

        public int[] ColumnWidths
        {
            get
            {
                return _columnWidths.ToArray();
            }
            set
            {
                _columnWidths.Clear();
                _columnWidths.AddRange(value);
            }
        }

        public string[] MarkerTypes
        {
            get { return _markers.ToArray(); }
            set
            {
                _markers.Clear();
                _markers.AddRange(value);
            }
        }

        public string[] Columns
        {
            get { return _columns.ToArray(); }
            set
            {
                _columns.Clear();
                _columns.AddRange(value);
            }
        }

        public bool MergeMarkers
        {
            get { return _mergeMarkers; }
            set { _mergeMarkers = value; }
        }

        public string Template
        {
            get { return _template; }
            set { _template = value; }
        }

        public string ExtendBefore
        {
            get { return _extendBefore; }
            set { _extendBefore = value; }
        }

        public string ExtendAfter
        {
            get { return _extendAfter; }
            set { _extendAfter = value; }
        }

        public bool ExtendMarkers
        {
            get { return _extendMarkers; }
            set { _extendMarkers = value; }
        }
    }
}
