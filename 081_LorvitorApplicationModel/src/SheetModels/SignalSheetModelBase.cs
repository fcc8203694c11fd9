/*
 * Serializable base model for a signal sheet: the list of sheet views, the tool view layouts, the
 * time window, the active signal, display toggles, the linked-sheet layout and the indicator line
 * style. Both constructors start with an empty view list. The Views and ToolViews properties
 * convert between the stored collections and the array or list forms used for serialization.
 * Several time-window and display properties are virtual, so derived sheet models can override
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ApplicationModel.SheetModels
{
    [Serializable]
    public class SignalSheetModelBase : SheetModel
    {
        protected List<SheetViewModel> _views;
        protected ToolViewModel[] _toolViews;
        protected DateTime _windowStart;
        protected string _window;
        protected string _timeMarkerSpan;
        protected string _activeSignal;
        protected bool _autoCenterTracesAfterScroll;
        protected bool _navigationBarVisible;
        protected bool _autoArrangeSignals;
        protected bool _timeSynchSheet;

        public string SheetName { get; set; }

        /// <summary>
        /// These attributes declare SignalView and CustomViewBase as the element types
        /// XmlSerializer accepts in this array.
        /// </summary>
        [XmlArrayItem(typeof(SignalView))]
        [XmlArrayItem(typeof(CustomViewBase))]
        public SheetViewModel[] Views
        {
            get
            {
                // Returns a fresh array on each call, or an empty one when the list is null, so
                // callers never get null.
                return _views != null ? _views.ToArray() : new SheetViewModel[0];
            }

            set
            {
                // Creates the list on first use, then replaces its contents. The incoming array
                // must not be null.
                if (_views == null)
                {
                    _views = new List<SheetViewModel>();
                }

                _views.Clear();
                _views.AddRange(value);
            }
        }

        public List<ToolViewModel> ToolViews
        {

            // Returns null until a value has been set; after that, it returns a new list copied
            // from the stored array.
            get { return _toolViews?.ToList(); }
            // Stores a snapshot, so later changes to the passed list do not affect the model.
            set { _toolViews = value.ToArray(); }
        }

        public virtual DateTime WindowStart
        {
            get { return _windowStart; }
            set { _windowStart = value; }
        }

        public virtual string Window
        {
            get { return _window; }
            set { _window = value; }
        }

        public string TimeMarkerSpan
        {
            get { return _timeMarkerSpan; }
            set { _timeMarkerSpan = value; }
        }

        public string ActiveSignal
        {
            get { return _activeSignal; }
            set { _activeSignal = value; }
        }

        public virtual bool AutoCenterAfterScroll
        {
            get { return _autoCenterTracesAfterScroll; }
            set { _autoCenterTracesAfterScroll = value; }
        }

        public virtual bool NavigationBarVisible
        {
            get { return _navigationBarVisible; }
            set { _navigationBarVisible = value; }
        }

        public bool AutoArrangeSignals
        {
            get { return _autoArrangeSignals; }
            set { _autoArrangeSignals = value; }
        }

        public bool IsTimeSynched
        {
            get { return _timeSynchSheet; }
            set { _timeSynchSheet = value; }
        }

        public string LinkedSheetId
        {
            get
            {
                return _linkedSheetId;
            }
            set
            {
                _linkedSheetId = value;
            }
        }

        public bool IsLinkedSheetToRight
        {
            get
            {
                return _islinkedSheetToRight;
            }
            set
            {
                _islinkedSheetToRight = value;
            }
        }

        public float LinkedSheetPercentSize
        {
            get
            {
                return _linkedSheetPercentSize;
            }
            set
            {
                _linkedSheetPercentSize = value;
            }
        }

        public Color IndicatorLineColor { get; set; }
        public float IndicatorLineWidth { get; set; }
        public bool IndicatorLineAlwaysVisible { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. Like the sheet constructor, it starts with an
        /// empty view list, so the Views getter and setter work at once.
        /// </summary>
        public SignalSheetModelBase()
        {
            _views = new List<SheetViewModel>();
        }

        public SignalSheetModelBase(ISignalSheet source)
            : base(source)
        {
            _views = new List<SheetViewModel>();
        }
    }
}
