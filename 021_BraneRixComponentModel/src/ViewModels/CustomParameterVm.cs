/*
 * View model for editing a custom parameter. It exposes the name, the category and the active
 * method, and turns changes to them into PropertyChanged notifications. It listens to the active
 * method's MethodUpdated event and moves that subscription whenever Active is replaced. A
 * MethodDocument is built lazily from the active method and the event and signal-type managers,
 * and it is discarded whenever the method changes or is updated. Initialize supplies those
 * managers, which Document and the selection helpers pass on, so it should run before they are
 * used. CanSave and Write control and perform saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BraneRix.ParameterLibrary.Models;


namespace BraneRix.ComponentModel.ViewModels
{
    public class CustomParameterVm : INotifyPropertyChanged, IComparable<CustomParameterVm>
    {
        #region Constructors

        public CustomParameterVm()
            : this( new CustomParameter()) {}

        public CustomParameterVm( CustomParameter parameter )
        {
            this.Parameter = parameter;

            // ValueChanged on Active reports that the whole method was replaced. MethodUpdated
            // reports edits inside the current method, and is hooked only if a method is already
            // set.
            Parameter.Active.ValueChanged += RaiseNewActiveMethodSelected;
            if (Parameter.Active.Value != null)
                Parameter.Active.Value.MethodUpdated += RaiseActiveMethodUpdated;
            Parameter.Name.ValueChanged += (sender, e) => RaisePropertyChanged("Name");
            Parameter.Category.ValueChanged += (sender, e) => RaisePropertyChanged("Category");
        }

        #endregion

        #region Properties

        public CustomParameter Parameter { get; private set; }
        #endregion

        #region MethodContext

        /// <summary>
        /// Cache behind Document. RaiseActiveMethodUpdated resets it to null, so the next read
        /// rebuilds it for the current method.
        /// </summary>
        private MethodDocument _document = null;

        public void Initialize(IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            EventManager = eventManager;
            SignalTypeManager = signalTypeManager;
        }

        public IEventManager EventManager { get; private set; }

        public ISignalTypeManager SignalTypeManager { get; private set; }

        public bool IsModified
        {
            get
            {
                // The non-short-circuit | evaluates all three flags, and the result is true if the
                // name, category or active method changed.
                return    Parameter.Name.IsModified
                        | Parameter.Category.IsModified
                        | Parameter.Active.IsModified;
            }
        }

        public MethodDocument Document
        {
            // Built on the first read after each reset, even from a null active method.
            get { return _document ?? (_document = new MethodDocument(Parameter.Active.Value, EventManager, SignalTypeManager)); }
        }

        #endregion

        #region Command issuing
        public event EventHandler RequestSelectConditions;

        public RelayCommand AddMarkerConditions
        {
            // A new command is returned on each read; it is enabled only while the active method
            // has filters.
            get { return new RelayCommand( RaiseRequestSelectConditions, ()=> Parameter.Active.Value != null && Parameter.Active.Value.HasFilters ); }
        }
        #endregion

        #region Methods
        public event PropertyChangedEventHandler PropertyChanged;

        public MethodModel Active
        {
            get { return Parameter.Active.Value; }
            set
            {
                bool changed = false;
                // Example: null to null is no change, and null to a method or a method to null is
                // a change. Two methods count as a change only when CompareTo is non-zero, so an
                // equal method leaves the subscriptions untouched.
                if (value != null || Parameter.Active.Value != null)
                {
                    if (value == null || Parameter.Active.Value == null)
                        changed = true;
                    else
                        changed = value.CompareTo(Parameter.Active.Value) != 0;
                }
                if (!changed)
                    return;

                if (Parameter.Active.Value != null)
                    Parameter.Active.Value.MethodUpdated -= RaiseActiveMethodUpdated;
                Parameter.Active.Value = value;
                if (Parameter.Active.Value != null)
                    Parameter.Active.Value.MethodUpdated += RaiseActiveMethodUpdated;
            }
        }

        private void RaiseRequestSelectConditions()
        {
            if (RequestSelectConditions != null)
                RequestSelectConditions(this, new EventArgs());
        }

        /// <summary>
        /// Runs when the whole active method is replaced. It announces Active and Example, then
        /// reuses the update path to drop the cached document and announce Active, Document and
        /// Definition.
        /// </summary>
        private void RaiseNewActiveMethodSelected(object sender, EventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged( this, new PropertyChangedEventArgs( "Active" ) );
                PropertyChanged(this, new PropertyChangedEventArgs("Example"));
            }
            RaiseActiveMethodUpdated( sender, args );
        }

        private void RaisePropertyChanged( string propertyName)
        {
            if( null == PropertyChanged)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs( propertyName ));
        }

        private void RaiseActiveMethodUpdated(object sender, EventArgs args)
        {
            // The cache is cleared before the listener check, so it is reset even when nobody is
            // subscribed.
            _document = null;
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs("Active"));
            PropertyChanged(this, new PropertyChangedEventArgs("Document"));
            PropertyChanged(this, new PropertyChangedEventArgs("Definition"));
        }

        public string Definition
        {
            get
            {
                if( null != Parameter.Active.Value)
                    return Parameter.Active.Value.Definition;
                return string.Empty;
            }
        }

        public string Name
        {
            get { return Parameter.Name.Value; }
            set { Parameter.Name.Value = value; }
        }

        public string Category
        {
            get { return Parameter.Category.Value; }
            set { Parameter.Category.Value = value; }
        }

        public IEnumerable<MethodFormat> AvailableUnits
        {
            get
            {
                if ((Parameter.Active != null) && (Parameter.Active.Value != null))
                    return MethodFormats.ApplicableTo(Parameter.Active.Value.OutputType);
                // With no active method this returns an empty array rather than null.
                return new MethodFormat[0];
            }
        }

        #region Command bar

        public SignalSelection SignalSelectionFor(string uid)
        {
            string signalType = null;
            if (Active != null)
            {
                MethodArgument arg = Active.Arguments[uid];
                // A missing argument leaves signalType null. Otherwise only the first of its
                // values is used.
                if (arg != null)
                    signalType = arg.Values[0];
            }
            return new SignalSelection(SignalTypeManager, signalType);
        }

        public MarkerSelection MarkerSelectionFor(string uid)
        {
            string[] markers = null;
            if (Active != null)
            {
                MethodArgument arg = Active.Arguments[uid];
                // Unlike SignalSelectionFor, this passes the argument's whole value array.
                if (arg != null)
                    markers = arg.Values;
            }
            return new MarkerSelection(EventManager, markers);
        }
        #endregion

        #region IO

        public void Write(IData saveData)
        {
            // Reading Document here builds it if it is not cached. An active method is required,
            // because its Arguments are dereferenced on the next line.
            Parameter.Description = Document.Description.TextDescription;
            Parameter.Active.Value.Arguments.Trim();    // Only write arguments that are used
            saveData.Write(Parameter);
        }

        public bool CanSave()
        {
            // Requires a change, an active method with all arguments set, and a name and category.
            return IsModified && Parameter.Active.Value != null && Parameter.Active.Value.AllArgumentsAreSet && ! string.IsNullOrEmpty(Name) && ! string.IsNullOrEmpty( Category ); // Only now we can save
        }

        #endregion

        #region IComparable Members

        public int CompareTo(CustomParameterVm other)
        {
            // Ordering comes from the wrapped parameters' own CompareTo, and other must not be
            // null.
            return Parameter.CompareTo(other.Parameter);
        }

        #endregion

        #endregion
    }
}
