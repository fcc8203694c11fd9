/*
 * Holds the ordered spreadsheet columns and the active column, and passes time range, epoch
 * settings and signal registration to a SignalGridManager that supplies row count, start and stop
 * times. Insert gives each column that shared manager, may ask listeners for an epoch duration,
 * subscribes to the column's PropertyChanged and registers a Tag that is an ISignal with the
 * manager before raising ColumnAdded; Remove undoes these steps and raises ColumnRemoved. Column
 * property changes are re-raised with the column's current index. UpdateColumns swaps the list
 * contents directly, bypassing all of that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.DataSpreadSheet
{
    public class SignalGridModel
    {
        /// <summary>
        /// Order here is the grid's column order; indexes in every ColumnEventArgs refer to it.
        /// </summary>
        readonly List<Column> _columns;
        readonly SignalGridManager _manager;
        /// <summary>
        /// Null when no column is active.
        /// </summary>
        Column _activeColumn;

        public event EventHandler<ColumnEventArgs> ColumnAdded;
        public event EventHandler<ColumnEventArgs> ColumnRemoved;
        public event EventHandler<ColumnEventArgs> ActiveColumnChanged;
        public event EventHandler<ColumnEventArgs> ColumnPropertyChanged;
        /// <summary>
        /// Handlers fill in EpochEventArgs.EpochDuration or set Cancel to refuse the column being
        /// inserted.
        /// </summary>
        public event EventHandler<EpochEventArgs> RequestEpochDuration;
        public event EventHandler EpochDurationChanged;

        public SignalGridModel(Period activePeriod, Period recordingPeriod)
        {
            _columns = new List<Column>();
            _activeColumn = null;
            _manager = new SignalGridManager(activePeriod, recordingPeriod);
        }

        /// <summary>
        /// Returns a copy, so callers such as RemoveAll can loop over it while the list changes.
        /// </summary>
        public Column[] Columns
        {
            get
            {
                return _columns.ToArray();
            }
        }

        public void Add(Column column)
        {
            Insert(_columns.Count, column);
        }

        /// <summary>
        /// A null column throws ArgumentNullException before the index is checked; index may be 0
        /// to Count inclusive, so with three columns 3 appends; a column already in the list is
        /// ignored without any event.
        /// </summary>
        public void Insert(int index, Column column)
        {
            ValidateColumn(column);

            if (index < 0 || index > _columns.Count)
            {
                throw new IndexOutOfRangeException();
            }

            if (!_columns.Contains(column))
            {
                _columns.Insert(index, column);

                // Every inserted column shares this model's manager.
                column.Manager = _manager;

                // Only non-signal columns that need an epoch duration ask for one, and only while
                // the duration is still zero and a handler is attached; with no handler the column
                // is still added and the duration stays zero.
                if(!(column is SignalColumn))
                    if (EpochDuration.TotalSeconds == 0 && column.NeedsEpochDuration && RequestEpochDuration != null)
                    {
                        var e = new EpochEventArgs();
                        RequestEpochDuration(this, e);
                        if (!e.Cancel)
                        {
                            EpochDuration = e.EpochDuration;
                        } 
                        else
                        {
                            // On cancel the column leaves the list again and none of the wiring,
                            // manager registration or ColumnAdded happens.
                            _columns.Remove(column);
                            return;
                        }
                    }

                // Wiring, manager registration and then ColumnAdded, so listeners see a fully
                // attached column.
                WireColumn(column);

                AddToManager(column);

                if (ColumnAdded != null)
                {
                    ColumnAdded(this, new ColumnEventArgs(column, index));
                }
            }
        }

        public void Remove(Column column)
        {
            // Null throws; a column not in the list is ignored.
            ValidateColumn(column);

            if (_columns.Contains(column))
            {
                // Captured before removal so ColumnRemoved reports the position the column had.
                int index = _columns.IndexOf(column);

                if (_columns.Remove(column))
                {
                    UnwireColumn(column);

                    RemoveFromManager(column);

                    if (ColumnRemoved != null)
                    {
                        ColumnRemoved(this, new ColumnEventArgs(column, index));
                    }
                }

                // Cleared after ColumnRemoved, which raises ActiveColumnChanged with index -1.
                if (ActiveColumn == column)
                    ActiveColumn = null;

                // With no columns left the duration goes back to zero, so the next column that
                // needs one triggers RequestEpochDuration again.
                if (_columns.Count == 0)
                    EpochDuration = TimeSpan.FromSeconds(0);
            }
        }

        public void RemoveAll()
        {
            // Columns is a snapshot, so Remove can change _columns during this loop.
            foreach (Column column in Columns)
                Remove(column);
        }

        public Column ActiveColumn
        {
            get
            {
                return _activeColumn;
            }
            // Null always clears and raises ActiveColumnChanged with -1, even when nothing was
            // active; a non-null value is ignored if it is already active or not in the list.
            set
            {
                Column column = value as Column;
                if (value != null)
                {
                    if (value != _activeColumn)
                    {
                        if (_columns.Contains(column))
                        {
                            _activeColumn = column;
                            int index = _columns.IndexOf(_activeColumn);
                            if (ActiveColumnChanged != null)
                            {
                                ActiveColumnChanged(this, new ColumnEventArgs(_activeColumn, index));
                            }
                        }
                    }
                }
                else
                {
                    _activeColumn = null;
                    if (ActiveColumnChanged != null)
                    {
                        ActiveColumnChanged(this, new ColumnEventArgs(_activeColumn, -1));
                    }
                }
            }
        }

        public bool TimeStampColumnVisible
        {   
            get
            {
                // Visible means any TimeStampColumn is in the list.
                foreach (Column column in _columns)
                    if (column is TimeStampColumn)
                        return true;
                return false;
            }
            set
            {
                if (value != TimeStampColumnVisible)
                {
                    if (value)
                    {
                        var column = new TimeStampColumn(this);
                        
                        // Goes through Insert at position 0, so the usual events and epoch rules
                        // apply.
                        Insert(0, column);
                    }
                    else
                    {
                        foreach (Column column in _columns)
                        {
                            if (column is TimeStampColumn)
                            {
                                Remove(column);
                                // Returning at once is required: Remove changes _columns, and
                                // continuing this foreach would make the enumerator throw.
                                return;
                            }
                        }
                    }
                }
            }
        }

        public bool ExportEnabled
        {
            get
            {
                return _columns.Count > 0;
            }
        }

        public bool RemoveEnabled
        {
            get
            {
                return ActiveColumn != null;
            }
        }

        public bool PropertiesEnabled
        {
            get
            {
                return ActiveColumn != null;
            }
        }

        public bool ConditionalFormattingEnabled
        {
            get
            {
                // Conditional formatting applies only to an active column whose data type is
                // double.
                return ActiveColumn != null && ActiveColumn.DataType == typeof(double);
            }
        }

        public int RowCount
        {
            get
            {
                return _manager.RowCount;
            }
        }

        public System.DateTime StartTime
        {
            get
            {
                return _manager.StartTime;
            }
        }

        public System.DateTime StopTime
        {
            get
            {
                return _manager.StopTime;
            }
        }

        public TimeSpan EpochDuration
        {
            get
            {
                return _manager.EpochDuration;
            }
            set
            {
                // Only a real change reaches the manager and raises EpochDurationChanged, the
                // event shared with the two settings below.
                if (_manager.EpochDuration != value)
                {
                    _manager.EpochDuration = value;
                    if (EpochDurationChanged != null)
                    {
                        EpochDurationChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public TimeSpan ScoringEpochDuration
        {
            get
            {
                return _manager.ScoringEpochDuration;
            }
            set
            {
                if (_manager.ScoringEpochDuration != value)
                {
                    _manager.ScoringEpochDuration = value;
                    if (EpochDurationChanged != null)
                    {
                        EpochDurationChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool UseEpochDuration
        {
            get
            {
                return _manager.UseEpochDuration;
            }
            set
            {
                if (_manager.UseEpochDuration != value)
                {
                    _manager.UseEpochDuration = value;
                    if (EpochDurationChanged != null)
                    {
                        EpochDurationChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool SynchronizeToScoringEpochs
        {
            get
            {
                return _manager.SynchronizeToScoringEpochs;
            }
        }

        void ValidateColumn(Column column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }
        }

        void AddToManager(Column column)
        {
            if (column.Tag is ISignal)
                _manager.Add(column.Tag as ISignal);
        }

        void RemoveFromManager(Column column)
        {
            if (column.Tag is ISignal)
                _manager.Remove(column.Tag as ISignal);
        }

        void UnwireColumn(Column column)
        {
            column.PropertyChanged -= column_PropertyChanged;
        }

        void WireColumn(Column column)
        {
            column.PropertyChanged += column_PropertyChanged;
        }

        void column_PropertyChanged(object sender, ColumnEventArgs e)
        {
            if (ColumnPropertyChanged != null)
            {
                var index = _columns.IndexOf(e.Column);
                ColumnPropertyChanged(this, new ColumnEventArgs(e.Column, index));
            }
        }

        /// <summary>
        /// Tries substring plus 1, 2, 3 and so on, returning the first name no column has; with
        /// columns "Col1" and "col2", "Col" gives "Col3" since names match case-insensitively.
        /// </summary>
        public string GetColumnIndex(string substring)
        {
            var done = false;            
            var i = 1;
            while (!done)
            {
                var st = substring + i.ToString();
                if (FindColumn(st) == null)
                    return st;
                i++;
            }
            return substring;
        }
        
        public Column FindColumn(string name)
        {
            // Current-culture, case-insensitive match; returns the first hit or null.
            return _columns.Find(column => string.Compare(name, column.Name, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        public bool NewFormulaEnabled
        {
            get
            {
                return _columns.Count > 0;
            }
        }

        public void SetTimeRange(Period activePeriod, Period recordingPeriod)
        {
            _manager.SetTimeRange(activePeriod, recordingPeriod);
        }

        /// <summary>
        /// Replaces the list with the Column items of the array, skipping other IColumn types,
        /// without wiring, manager registration, events or touching ActiveColumn.
        /// </summary>
        internal void UpdateColumns(IColumn[] columns)
        {
            _columns.Clear();
            foreach (IColumn item in columns)
            {
                if (item is Column)
                    _columns.Add(item as Column);
            }
        }

        public int EpochNumberFromRowIndex(int rowIndex)
        {
            return _manager.EpochNumberFromRowindex(rowIndex);
        }

        public void SetInvalidPeriods(Periods invalidPeriods)
        {
            _manager.SetInvalidPeriods(invalidPeriods);
        }

        /// <summary>
        /// Visibility is whatever the manager's IsValidRow says for that row index.
        /// </summary>
        public bool IsRowVisible(int rowIdx)
        {
            return _manager.IsValidRow(rowIdx);
        }

    }
}
