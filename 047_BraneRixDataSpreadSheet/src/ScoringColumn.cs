using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Xml;



namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Column for marker types, each row represent a specific epoch.
    /// </summary>
    public class ScoringColumn    : Column
    {
        private readonly IWorkspace                        _workspace ;

        private readonly TextFormat                        _textFormat ;
        private readonly ScoringFormat                     _scoringFormat ;


        // will include all types in given group
        private Expression                                 _markerTypes ;
        // map all types to resprective value (if showing markers as numerics)
        private readonly SortedList<MarkerType, double>    _typeToValue ;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace">Workspace in which the signalgrid resides.</param>
        /// <param name="parent">Parent signal grid model.</param>
        public ScoringColumn(IWorkspace workspace, SignalGridModel parent)
            : base(string.Empty, string.Empty, string.Empty, parent)
        {
            _workspace   = workspace       ;

            _typeToValue = new SortedList<MarkerType, double>() ;

            // The first group with scoring events becomes the default. With no such group, the
            // label stays empty and cells show the NoEventGroupSet text.
            IEventGroup[] groups = GetScoringGroups();
            IEventGroup firstGroup = null;
            if (groups.Length > 0)
            {
                firstGroup = groups[0] ;
                Identity.Label = firstGroup.Label;
            }

            _markerTypes = CreateExpression(firstGroup);


            _textFormat = new TextFormat();            
            AddFormat(_textFormat)  ;

            _scoringFormat = new ScoringFormat(firstGroup, false, true);
            AddFormat(_scoringFormat) ;

            Identity.LabelReadOnly   = false ;
            // Only the label may be edited; the unit is fixed.
            Identity.UnitReadOnly = true ;

            OnPropertiesChanged();
        }


        /// <summary>
        /// Gets (or sets) a label identifing the column
        /// </summary>
        public override string Label
        {
            get
            {
                // An explicit label wins, then the group's label, then an empty string.
                if (!string.IsNullOrEmpty(base.Label))
                    return base.Label;

                if (_scoringFormat.Group != null)
                    return _scoringFormat.Group.Label;

                return string.Empty ;
            }
            set
            {
                base.Label = value;
            }
        }

        /// <summary>
        /// Gets the scoring format.
        /// </summary>
        public ScoringFormat ScoringFormat
        {
            get { return _scoringFormat; }
        }


        #region Internal 
        /// <summary>
        /// ORs together the group's types whose class is scoring. Returns null when the group is
        /// null or has none.
        /// </summary>
        private Expression CreateExpression(IEventGroup group)
        {
            Expression result = null;

            if (group != null)
            {
                foreach (IEventType type in group.Types)
                {
                    if (type.Class.IsScoring)
                    {
                        if (result == null)
                        {
                            result = type.Type;
                        }
                        else
                        {
                            result |= type.Type;
                        }
                    }
                }
            }
            return result;
        }
		#endregion
	
        #region Overrides 
        /// <summary>
        /// Called when properties changed.
        /// </summary>
        protected override void OnPropertiesChanged()
        {
            // Both the expression and the number map are rebuilt on each change, so they always
            // follow the selected group.
            _markerTypes = (_scoringFormat.Group != null) ? _scoringFormat.Group.Types.ToExpression() : null;
            _typeToValue.Clear();

            if (_scoringFormat.Group != null)
            {
                for (int idx = 0; idx < _scoringFormat.Group.Types.Length; idx++)
                {
                    // Numbers are 1-based positions in the group's type list, so the third type
                    // maps to 3. SortedList.Add throws if the same type appears twice.
                    _typeToValue.Add(_scoringFormat.Group.Types[idx].Type, idx + 1);
                }
            }
        }

        private IEventGroup[] GetScoringGroups()
        {
            List<IEventGroup> groups = new List<IEventGroup>() ;
            foreach (IEventGroup group in _workspace.Application.Events.Groups)
            {
                if (group.HasScoringEvents)
                    groups.Add(group);
            }   
            return groups.ToArray() ;
        }

        /// <summary>
        /// Returns the raw value for given row.
        /// </summary>
        /// <param name="rowIdx">Row index.</param>
        /// <returns></returns>
        public override object GetRawValue(int rowIdx)
        {
            // Invalid rows give an empty string.
            if (!(Manager.IsValidRow(rowIdx)))
                return string.Empty ;

            DateTime start = Manager.TimeFromRowIdx(rowIdx);

            if (_workspace.Recording != null && _markerTypes != null)
            {
                Period epoch = new Period(start, start + Manager.EpochDuration);
                Marker[] markers = _workspace.Recording.Scorings.Active.Find(epoch, Period.Relation.Overlaps, _markerTypes).ToMarkers();

                if (markers.Length > 0)
                {
                    // By default the first overlapping marker decides the cell.
                    // GetMostCommonMarker may replace it, and a null result gives an empty cell.
                    MarkerType type = markers.First().Key.Type;

                    if (_scoringFormat.ShowMostCommonSleepStage)
                    {
                        type = SignalUtility.GetMostCommonMarker(markers, epoch);
                    }


                    if (type == null)
                        return string.Empty;

                    if (_scoringFormat.ShowAsNumbers)
                        return _typeToValue[type];

                    // A type unknown to the application is shown by its own text.
                    IEventType eventType = _workspace.Application.Events.Types[type];
                    if (eventType == null)
                        return type.ToString();

                    return eventType.Properties.Label;
                }
                return string.Empty;
            }
            // Reached when there is no recording or no group is set.
            return Resources.Strings.NoEventGroupSet;
        }

        /// <summary>
        /// Appends the column specific XML description to the given       
        /// <see cref="XmlTextWriter"/>.
        /// </summary>
        /// <param name="writer">The XmlTextWriter</param>
        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _textFormat.GenerateDescription(writer);
            _scoringFormat.GenerateDescription(writer);
        }


        internal static Column CreateColumn(XmlDocument document, DataSheet sheet)
        {
            return new ScoringColumn(sheet.Workspace, sheet.Model);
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
                // This follows ShowAsNumbers, the same switch GetRawValue uses to return the
                // mapped number.
                if (_scoringFormat.ShowAsNumbers)
                {
                    return typeof(double);
                }
                return typeof(string); 
            }
        }

    }
}
