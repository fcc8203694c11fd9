/*
 * Grid column that reports which scoring event lies under each marker. The selected event group's
 * types become an expression that the active scoring searches over the marker's period; the first
 * hit, or the most common one when that option is set, is shown as its event label or as its
 * 1-based position in the group. OnPropertiesChanged rebuilds the expression and the position map
 * from the selected group, and the constructor runs it once.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerScoringColumn : MarkerColumn
    {
        private readonly IWorkspace _workspace;            
        private readonly MarkerScoringFormat _scoringFormat;
        private Expression _expression;
        private readonly SortedList<MarkerType, double> _typeToValue;
            
        public MarkerScoringColumn(IWorkspace workspace, String name, MarkerModel model, MarkerScoringFormat format)
            : base(name, String.Empty, String.Empty, null, null, model)
        {            
            _workspace      = workspace;
            _typeToValue    = new SortedList<MarkerType, double>();

            // assume 1st group for default expression
            IEventGroup[] groups = GetScoringGroups();
            IEventGroup defaultGroup = null;
            if (groups.Length > 0)
            {
                defaultGroup = groups[0];
            }

            // save-off 1st group as default expression
            if (groups.Length > 0)
            {
                _expression = defaultGroup.Types.ToExpression();
            }

            // setup scoring format
            if (format != null)
            {
                // A supplied format keeps its own group; if that group is set, OnPropertiesChanged
                // below replaces the default expression with it.
                _scoringFormat = format;
            }
            else
            {
                _scoringFormat = new MarkerScoringFormat();

                // set the default group selection
                _scoringFormat.Group = defaultGroup;
            }

            // add our format
            AddFormat(_scoringFormat);
            
            // update values using currently assigned expression
            OnPropertiesChanged();

            Identity.UnitReadOnly = true;
        }

        public override string Label
        {
            get
            {
                // An explicit label wins; otherwise the selected group's label is shown.
                if (!String.IsNullOrEmpty(base.Label))
                {
                    return base.Label;
                }

                if (_scoringFormat.Group != null)
                {
                    return _scoringFormat.Group.Label;
                }
                return String.Empty;
            }
            set
            {
                base.Label = value;
            }
        }
        
        private IEventGroup[] GetScoringGroups()
        {
            List<IEventGroup> result = new List<IEventGroup>();
            foreach (IEventGroup group in _workspace.Application.Events.Groups)
            {
                if (group.HasScoringEvents)
                {
                    result.Add(group);
                }
            }
            return result.ToArray();
        }

        protected override void OnPropertiesChanged()
        {
            if (_scoringFormat.Group != null)
            {
                _expression = _scoringFormat.Group.Types.ToExpression();
                _typeToValue.Clear();
                // Types map to their 1-based position, e.g. a group of three types maps them to 1,
                // 2 and 3; SortedList.Add throws if a type appears twice. With no group, the old
                // expression and map are kept.
                for (int i = 0; _scoringFormat.Group != null && i < _scoringFormat.Group.Types.Length; i++)
                {
                    _typeToValue.Add(_scoringFormat.Group.Types[i].Type, i + 1);
                }
            }
        }

        public override object GetRawValue(int rowIndex)
        {
            if (Model != null && _expression != null)
            {
                Marker marker           = Model.GetMarkerAt(rowIndex);
                if (marker == null)
                {
                    // A row with no marker is blank, while a missing model or expression yields
                    // the NoEventGroupSet text below.
                    return String.Empty;
                }
                // Searches the active scoring for markers of the group's types within this
                // marker's period.
                Marker[] result         = ((IFinder)Model.Workspace.Recording.Scorings.Active).Find(marker.Period, _expression).ToMarkers();

                if (result.Length > 0)
                {
                    MarkerType type = result[0].Key.Type;
                    if(_scoringFormat.ShowMostCommonSleepStage)
                    {
                        // SignalUtility chooses the type from all hits over the period instead of
                        // taking the first; a null result gives a blank cell.
                        type = SignalUtility.GetMostCommonMarker(result, marker.Period);
                    }                    

                    if(type == null)
                    {
                        return String.Empty;
                    }

                    if (_scoringFormat.ShowAsNumbers)
                    {
                        // Returned as a double from the position map, which GetFormattedValues
                        // prints with no decimals.
                        return _typeToValue[type];
                    }
                    else
                    {
                        // Falls back to the type's own text when the application has no event type
                        // entry for it.
                        IEventType visType  = _workspace.Application.Events.Types[type];
                        if (visType != null)
                        {
                            return visType.Properties.Label;
                        }
                        else
                        {
                            return type.ToString();
                        }
                    }
                }
                
                return String.Empty;
            }
            return Strings.NoEventGroupSet;
        }

        public override String[] GetFormattedValues(int rowIndex)
        {
            Object value = GetRawValue(rowIndex);
            String msg = String.Empty;

            if (value != null)
            {
                if (value is double)
                {
                    // "N0" shows a position such as 3.0 as "3".
                    msg = ((double)value).ToString("N0");
                }
                else
                {
                    msg = value.ToString();
                }
            }
            return new string[] { msg };
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _scoringFormat.GenerateDescription(writer);
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {            
            // Built with no format, so the first scoring group is selected; the XML document is
            // not read.
            return new MarkerScoringColumn(sheet.Workspace, String.Empty, sheet.Model, null);
        }
    }
}
