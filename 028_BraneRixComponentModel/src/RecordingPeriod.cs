using System;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a recording time period. A Period with a name essentially, that is 
    /// in a list.
    /// </summary>
    [Serializable]
    public class RecordingPeriod : Period, IComparable<RecordingPeriod>
    {
        
        /// <summary>
        /// Initializes a new recording period.
        /// </summary>
        /// <param name="period">The period start/stop.</param>
        /// <param name="name">The period name.</param>
        /// <param name="groupId">A the per-existing period group ID. </param>
        private RecordingPeriod( Period period, string name, Guid groupId, bool isWholeRecording, string namedPeriodDef )
            : base( period.Clone() )
        {
            // The base constructor is given a clone, so this period never shares its From and To
            // with the caller.
            Name = name;
            GroupId = groupId;
            IsWholeRecordingPeriod = isWholeRecording;
            NamedPeriodDef = namedPeriodDef;
        }


        public RecordingPeriod( Period period, string name, Guid groupId )
            : this( period, name, groupId, false, string.Empty )
        { }

        /// <summary>
        /// Initializes a new recording period. Assign an empty group identifier.
        /// </summary>
        /// <param name="period">The period start/stop.</param>
        /// <param name="name">The period name.</param>
        public RecordingPeriod( Period period, string name  )
            : this( period, name, Guid.Empty)
        { }

        /// <summary>
        /// Protected default constructor to read from stream.
        /// </summary>
        /// <param name="name"></param>
        protected RecordingPeriod( string name ) 
            : this( Period.Empty, name )
        { }

        /// <summary>
        /// Protected copy constructor. This instance will have its own copy of the Period, but
        /// it will have a 'dangling' signal set. 
        /// </summary>
        /// <param name="src"></param>
        protected RecordingPeriod( RecordingPeriod src ) 
            : this( src, src.Name, src.GroupId, src.IsWholeRecordingPeriod, src.NamedPeriodDef )
        { }

        /// <summary>
        /// Create dynamic recording period.
        /// </summary>
        public static RecordingPeriod Dynamic(Period period, string name, string definition )
        {
            // A dynamic period has an empty group and keeps the definition, which CompareTo then
            // uses as a tie-breaker.
            return new RecordingPeriod( period, name, Guid.Empty, false, definition );
        }
        /// <summary>
        /// Create fixed recording period.
        /// </summary>
        public static RecordingPeriod Fixed( Period period, string name )
        {
            return new RecordingPeriod(period, name);
        }

        /// <summary>
        /// Constructs a new recording period for an entire recording. Typically a 'period'
        /// encloses all signals. Once again, this object is self-sufficient, but represents
        /// an entire recording.
        /// </summary>
        public static RecordingPeriod Recording( IRecording recording )
        {
            // The enclosing span of all the signals is preferred; the recording's own period is
            // used only when that span is empty.
            Period recPeriod = recording.Signals.ToPeriods().Enclosing;
            if ( recPeriod.IsEmpty )
                recPeriod = recording.GetPeriod();
            return new RecordingPeriod( recPeriod, Strings.WholeStudy, Guid.Empty, true, string.Empty );
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public virtual RecordingPeriod Clone()
        {
            // The copy keeps the name, group, whole-recording flag and definition.
            return new RecordingPeriod( this );
        }
       
        /// <summary>
        /// Gets or sets the name of this period. Renaming it from its definition will 'detach'
        /// it from the definition.
        /// </summary>
        public string Name {get;set;}

        /// <summary>
        /// The group from which the definition come from. If this is empty, the period is a 
        /// 'temporal' or brand new period, lacking the definition that triggered it creation.
        /// </summary>
        public Guid GroupId { get; protected set; }
        
        /// <summary>
        /// Is this instance representing an entire recording. This is determined at 
        /// construction and is immutable.
        /// </summary>
        public bool IsWholeRecordingPeriod { get; protected set; }

        /// <summary>
        /// Gets the definition used to create this instance, if this is a dynamic
        /// named period. 
        /// </summary>
        public string NamedPeriodDef { get; protected set; }

        /// <summary>
        /// Sets the period start and stop.
        /// </summary>
        /// <param name="period">The period to set.</param>
        public void SetPeriod( Period period )
        {
            SetPeriod( period.From, period.To );
        }

        /// <summary>
        /// Sets the period start and stop from two date time objects.
        /// </summary>
        /// <param name="from">The period start.</param>
        /// <param name="to">The period stop.</param>
        public void SetPeriod( DateTime from, DateTime to )
        {
            this.From = from;
            this.To = to;
        }

        /// <summary>
        /// Sets the period start and duration from a dateTime and a TimeSpan
        /// </summary>
        /// <param name="from">period start</param>
        /// <param name="duration">period duration</param>
        public void SetPeriod( DateTime from, TimeSpan duration ) //this method's parameters conflict with the properties "From" and "Duration" respectively
        {
            this.From = from;
            // The duration is set after From, so the end is worked out from the new start.
            this.Duration = duration;
        }


        public virtual int CompareTo( RecordingPeriod other )
        {
            if (other == null)
                return -1;

            // The time span is compared first; the definition only breaks ties.
            int compareValue = base.CompareTo(other);
            if (compareValue != 0) 
                return compareValue;
            
            // A null definition sorts before any non-null one, and an empty string counts as
            // non-null.
            if (NamedPeriodDef == null && other.NamedPeriodDef == null)
                return 0;
            
            if( NamedPeriodDef == null )
                return -1;
            
            if( other.NamedPeriodDef == null )
                return 1;
            
            return string.Compare( NamedPeriodDef, other.NamedPeriodDef, StringComparison.Ordinal );
            
        }

        public override string ToString()
        {
            return Name;
        }
    }

}
