// Written from its caller, DataSheetModel, as MarkerGridModelBase is for the grid: the
// serializable layout of a signal grid (its epoch length, whether it follows the workspace's time, its column
// descriptions and widths, and the template it came from).
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Lorvitor.ApplicationModel.SheetModels
{
    [Serializable]
    public class DataSheetModelBase : SheetModel
    {
        protected readonly List<string> _columns = new List<string>();
        protected List<int> _columnWidths = new List<int>();
        protected TimeSpan _epochDuration;
        protected bool _isTimeSynched;
        protected string _template;

        public DataSheetModelBase()
        {
        }

        public DataSheetModelBase(ISheet sheet, TimeSpan epochDuration, bool isTimeSynched, IEnumerable<ColumnInfo> columnInfos)
            : base(sheet)
        {
            var templateSheet = sheet as ITemplateSheet;
            if (templateSheet != null && templateSheet.BasedOnSheet != Guid.Empty)
            {
                _template = templateSheet.BasedOnSheet.ToString();
            }
            _epochDuration = epochDuration;
            _isTimeSynched = isTimeSynched;
            foreach (var columnInfo in columnInfos)
            {
                _columns.Add(columnInfo.Description);
                _columnWidths.Add(columnInfo.Width);
            }
        }

        // XmlSerializer writes no TimeSpan: the epoch is kept as its ticks
        [XmlIgnore]
        public TimeSpan EpochDuration
        {
            get { return _epochDuration; }
            set { _epochDuration = value; }
        }

        public long EpochDurationTicks
        {
            get { return _epochDuration.Ticks; }
            set { _epochDuration = TimeSpan.FromTicks(value); }
        }

        public bool IsTimeSynched
        {
            get { return _isTimeSynched; }
            set { _isTimeSynched = value; }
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

        public int[] ColumnWidths
        {
            get { return _columnWidths.ToArray(); }
            set
            {
                _columnWidths.Clear();
                _columnWidths.AddRange(value);
            }
        }

        public string Template
        {
            get { return _template; }
            set { _template = value; }
        }
    }
}
