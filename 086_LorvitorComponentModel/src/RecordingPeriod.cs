using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Provides an group of recording signals with a name and period
    /// </summary>
    [Serializable]
    public class RecordingPeriod : Period, IComparable<RecordingPeriod>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingPeriod" /> class.
        /// </summary>
        /// <param name="period"></param>
        /// <param name="name">The name.</param>
        /// <param name="groupId">The group id.</param>
        /// <param name="isWholeRecording"></param>
        /// <param name="namedPeriodDef"></param>
        private RecordingPeriod(Period period, string name, Guid groupId, bool isWholeRecording, string namedPeriodDef)
            : base(period.Clone())
        {
            Name = name;
            GroupId = groupId;
            IsWholeRecordingPeriod = isWholeRecording;
            NamedPeriodDef = namedPeriodDef;
        }

        public RecordingPeriod(Period period, string name, Guid groupId) : this(period, name, groupId, false, string.Empty) { }

        public RecordingPeriod(Period period, string name) : this(period, name, Guid.Empty) { }

        /// <summary>
        /// Copies every field, including the whole-recording flag and definition, so Clone keeps
        /// the kind of period.
        /// </summary>
        protected RecordingPeriod(RecordingPeriod src) : this(src, src.Name, src.GroupId, src.IsWholeRecordingPeriod, src.NamedPeriodDef) { }

        /// <summary>
        /// A named period that doesn't always start or end at the same
        /// (hard-coded) times.
        /// </summary>
        public static RecordingPeriod Dynamic(Period period, string name, string definition)
        {
            return new RecordingPeriod(period, name, Guid.Empty, false, definition);
        }

        /// <summary>
        /// A named period that always starts or ends at the same (hard-coded)
        /// times.
        /// </summary>
        public static RecordingPeriod Fixed(Period period, string name)
        {
            return new RecordingPeriod(period, name);
        }

        /// <summary>
        /// Uses the span enclosing all signals; if there are no signals that span is empty, so it
        /// falls back to the recording's own period.
        /// </summary>
        public static RecordingPeriod Recording(IRecording recording)
        {
            var period = recording.Signals.ToPeriods().Enclosing;

            if (period.IsEmpty)
            {
                period = recording.GetPeriod();
            }

            return new RecordingPeriod(period, Strings.WholeRecording, Guid.Empty, true, string.Empty);
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the group id.
        /// </summary>
        /// <value>The group id.</value>
        public Guid GroupId { get; protected set; }

        public bool IsWholeRecordingPeriod { get; protected set; }

        public string NamedPeriodDef { get; protected set; }

        public void SetPeriod(DateTime from, DateTime to)
        {
            this.InternalSetPeriod(from,to);
        }
        public void SetPeriod(DateTime from, TimeSpan duration)
        {
            this.InternalSetPeriod(from, duration);
        }      
        
        public virtual RecordingPeriod Clone() { return new RecordingPeriod(this); }

        /// <summary>
        /// Orders by the base period first, then by NamedPeriodDef with null first and ordinal
        /// comparison; a null other sorts after this one.
        /// </summary>
        public virtual int CompareTo(RecordingPeriod other)
        {
            if (other == null) {
                return -1;
            }

            int result = base.CompareTo(other);
            
            if (result != 0)
            {
                return result;
            }

            if (NamedPeriodDef == null && other.NamedPeriodDef == null)
            {
                return 0;
            }

            if (NamedPeriodDef == null)
            {
                return -1;
            }

            if (other.NamedPeriodDef == null)
            {
                return 1;
            }

            return string.Compare(NamedPeriodDef, other.NamedPeriodDef, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
