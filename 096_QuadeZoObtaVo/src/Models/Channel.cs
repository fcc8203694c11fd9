/*
 * A mutable record describing one signal channel. It holds text fields, a physical range stored as
 * floats, a digital range stored as integers, a sample count per data record, and a channel type
 * with a photic flag. Every property stores and returns its value unchanged, with no checks.
 */
namespace QuadeZo.ObtaVo.Models
{
    /// <summary>
    /// Lifelines Signal Descriptor
    /// doc = Trackit_Ambulatory_Monitoring_System_Programming_Guide_V2_0.pdf
    /// page 21
    /// </summary>
    public partial class Channel
    {
        /// <summary>
        /// These are const, so any assembly that reads them compiles the value in; after a change,
        /// those assemblies must be rebuilt to see it.
        /// </summary>
        public const int SignalDescriptorSize = 16;
        public const int RefChannelCount = 32;   // per doc = 32
        public const int PolyChannelCount = 8;   // per doc = 8

        public Channel() { }

        private string _label; // Signal label or channel name
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// The setter accepts a string of any length, including null.
        /// </summary>
        private string _transducerType; // e.g. "EEG Reref Scalp Lead Electrode". It is only 2 characters :/
        public string TransducerType
        {
            get { return _transducerType; }
            set { _transducerType = value; }
        }

        private Dimension _dimension;
        public Dimension Dimension
        {
            get { return _dimension; }
            set { _dimension = value; }
        }

        /// <summary>
        /// Nothing ties the physical and digital ranges together or keeps each minimum below its
        /// maximum.
        /// </summary>
        private float _physicalMinimum;
        public float PhysicalMinimum
        {
            get { return _physicalMinimum; }
            set { _physicalMinimum = value; }
        }

        private float _physicalMaximum;
        public float PhysicalMaximum
        {
            get { return _physicalMaximum; }
            set { _physicalMaximum = value; }
        }

        private int _digitalMinimum;
        public int DigitalMinimum
        {
            get { return _digitalMinimum; }
            set { _digitalMinimum = value; }
        }

        private int _digitalMaximum;
        public int DigitalMaximum
        {
            get { return _digitalMaximum; }
            set { _digitalMaximum = value; }
        }

        private string _prefilter;
        public string Prefilter
        {
            get { return _prefilter; }
            set { _prefilter = value; }
        }

        /// <summary>
        /// Zero or negative counts are accepted as given.
        /// </summary>
        private int _samplesPerDataRecord;
        public int SamplesPerDataRecord
        {
            get { return _samplesPerDataRecord; }
            set { _samplesPerDataRecord = value; }
        }

        private string _reserved2;
        public string Reserved2
        {
            get { return _reserved2; }
            set { _reserved2 = value; }
        }

        /// <summary>
        /// Set independently of ChannelType; nothing keeps the two consistent.
        /// </summary>
        private bool _isPhotic;
        public bool IsPhotic
        {
            get { return _isPhotic; }
            set { _isPhotic = value; }
        }

        private TrackitChannelType _channelType;
        public TrackitChannelType ChannelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }
    }
}
