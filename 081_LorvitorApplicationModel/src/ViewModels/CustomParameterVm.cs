/*
 * Wraps a CustomParameter for data binding. Name, category and the active method are read and
 * written through the parameter's value holders, and their ValueChanged events become
 * PropertyChanged notifications. The MethodUpdated event stays subscribed on whichever method is
 * currently active. Each update drops the cached MethodDocument, so the next read of Document
 * builds it again. Initialize supplies the event and signal-type managers that Document,
 * SignalSelectionFor and MarkerSelectionFor pass on; without that call they receive null managers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RelayCommand = BraneRix.ComponentModel.ViewModels.RelayCommand;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models;

namespace Lorvitor.ApplicationModel.ViewModels
{
    public class CustomParameterVm : INotifyPropertyChanged, IComparable<CustomParameterVm>
    {
        /// <summary>
        /// Cache behind Document. It is cleared by RaiseActiveMethodUpdated whenever the active
        /// method changes or reports an update.
        /// </summary>
        private MethodDocument _document;
        private IEventManager EventManager;
        private ISignalTypeManager SignalTypeManager;

        /// <summary>
        /// Property names sent in PropertyChanged notifications.
        /// </summary>
        private static class Schema
        {
            public const string Active = "Active";
            public const string Example = "Example";
            public const string Definition = "Definition";
            public const string Document = "Document";
            public const string Name = "Name";
            public const string Category = "Category";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised by executing the AddMarkerConditions command.
        /// </summary>
        public event EventHandler RequestSelectConditions;

        public CustomParameterVm() : this(new CustomParameter())
        { }

        public CustomParameterVm(CustomParameter parameter)
        {
            Parameter = parameter;
            // A method that is already active at construction gets its MethodUpdated hooked here,
            // because the Active setter only hooks methods assigned later.
            Parameter.Active.ValueChanged += RaiseNewActiveMethodSelected;
            if (Parameter.Active.Value != null)
            {
                Parameter.Active.Value.MethodUpdated += RaiseActiveMethodUpdated;
            }

            Parameter.Name.ValueChanged += (sender, e) => RaisePropertyChanged(Schema.Name);
            Parameter.Category.ValueChanged += (sender, e) => RaisePropertyChanged(Schema.Category);
        }

        public CustomParameter Parameter { get; private set; }

        public void Initialize(IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            EventManager = eventManager;
            SignalTypeManager = signalTypeManager;
        }

        /// <summary>
        /// Uses the non-short-circuit | so all three flags are read. The result is true if any of
        /// them is modified.
        /// </summary>
        public bool IsModified => Parameter.Name.IsModified
                                | Parameter.Category.IsModified
                                | Parameter.Active.IsModified;

        /// <summary>
        /// Built lazily on first read from the current active method, which may be null, and reused
        /// until RaiseActiveMethodUpdated clears it.
        /// </summary>
        public MethodDocument Document => _document ?? (_document = new MethodDocument(Parameter.Active.Value, EventManager, SignalTypeManager));

        /// <summary>
        /// A new command is created on every read. It can execute only while there is an active
        /// method that has filters.
        /// </summary>
        public RelayCommand AddMarkerConditions => new RelayCommand(
            RaiseRequestSelectConditions,
            () => Parameter.Active.Value != null && Parameter.Active.Value.HasFilters);

        public MethodModel Active
        {
            get
            {
                return Parameter.Active.Value;
            }

            set
            {
                // Both null means no change. Exactly one null means a change. Both set means a
                // change only when CompareTo is non-zero, so assigning a method that compares
                // equal leaves the handler and value untouched.
                bool changed = (value != null || Parameter.Active.Value != null)
                    && (value == null || Parameter.Active.Value == null || value.CompareTo(Parameter.Active.Value) != 0);
                if (!changed)
                    return;

                // Unhooks the outgoing method so its later updates no longer clear the cache or
                // raise notifications here.
                if (Parameter.Active.Value != null)
                {
                    Parameter.Active.Value.MethodUpdated -= RaiseActiveMethodUpdated;
                }

                Parameter.Active.Value = value;
                if (Parameter.Active.Value != null)
                {
                    Parameter.Active.Value.MethodUpdated += RaiseActiveMethodUpdated;
                }
            }
        }

        private void RaiseRequestSelectConditions()
        {
            RequestSelectConditions?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Handles the active holder's ValueChanged. It announces Active and Example, then runs the
        /// update path, which clears the document cache and announces Active again along with
        /// Document and Definition.
        /// </summary>
        private void RaiseNewActiveMethodSelected(object sender, EventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Schema.Active));
                PropertyChanged(this, new PropertyChangedEventArgs(Schema.Example));
            }

            RaiseActiveMethodUpdated(sender, args);
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void RaiseActiveMethodUpdated(object sender, EventArgs args)
        {
            // The cache is cleared before the listener check, so Document is rebuilt even when
            // nothing is subscribed.
            _document = null;
            
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(Schema.Active));
            PropertyChanged(this, new PropertyChangedEventArgs(Schema.Document));
            PropertyChanged(this, new PropertyChangedEventArgs(Schema.Definition));
        }

        /// <summary>
        /// Empty string when no method is active.
        /// </summary>
        public string Definition => Parameter.Active.Value != null ? Parameter.Active.Value.Definition : string.Empty;

        public string Name
        {
            set { Parameter.Name.Value = value; }
            get { return Parameter.Name.Value; }
        }

        public string Category
        {
            set { Parameter.Category.Value = value; }
            get { return Parameter.Category.Value; }
        }

        public IEnumerable<MethodFormat> AvailableUnits
        {
            get
            {
                // With no active method, an empty array is returned instead of null. Otherwise the
                // formats are chosen by the active method's output type.
                if (Parameter.Active != null
                    && Parameter.Active.Value != null)
                {
                    return MethodFormats.ApplicableTo(Parameter.Active.Value.OutputType);
                }

                return new MethodFormat[] { };
            }
        }

        /// <summary>
        /// Takes the first value of the argument keyed by uid as the signal definition. With no
        /// active method, or a null argument, it passes null on to SignalSelection.
        /// </summary>
        public SignalSelection SignalSelectionFor(string uid)
        {
            string signalDef = null;
            if (Active != null)
            {
                var arg = Active.Arguments[uid];
                if (arg != null)
                {
                    signalDef = arg.Values[0];
                }
            }
            return new SignalSelection(SignalTypeManager, signalDef);
        }

        /// <summary>
        /// Like SignalSelectionFor, but passes every value of the argument as marker filter
        /// definitions. It passes null when there is no active method or argument.
        /// </summary>
        public MarkerSelection MarkerSelectionFor(string uid)
        {
            string[] filterDefs = null;
            if (Active != null)
            {
                var arg = Active.Arguments[uid];
                if (arg != null)
                {
                    filterDefs = arg.Values;
                }
            }
            return new MarkerSelection(EventManager, filterDefs);
        }

        #region Saving

        /// <summary>
        /// Saving needs a modification, an active method with all arguments set, and a non-empty
        /// name and category.
        /// </summary>
        public bool CanSave()
        {
            return IsModified
                && Parameter.Active.Value != null
                && Parameter.Active.Value.AllArgumentsAreSet
                && !string.IsNullOrEmpty(Name)
                && !string.IsNullOrEmpty(Category);
        }

        #endregion

        /// <summary>
        /// Ordering is taken entirely from the wrapped parameters.
        /// </summary>
        public int CompareTo(CustomParameterVm other)
        {
            return Parameter.CompareTo(other.Parameter);
        }
    }
}
