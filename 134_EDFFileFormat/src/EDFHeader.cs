// Written from its callers (EDFLoader, EDFSession, EDFSessionReader): the header as EDF reader holds it.
namespace BraneRix.DataEngine.EDFFileFormat {
    /// <summary>
    /// Immutable snapshot of an EDF file header; every value is supplied by the internal
    /// constructor and exposed read-only, except the signal list object, which is shared as given.
    /// </summary>
    public class EDFHeader {
        private EDFSignalInfos _signalInfos;

        /// <summary>
        /// 8 bytes	EDF file version
        /// </summary>
        private readonly string _version;

        /// <summary>
        /// 80 bytes	Local patient identification
        /// </summary>
        private readonly string _patientID;

        /// <summary>
        /// 80 bytes	Local recording identification
        /// </summary>
        private readonly string _recordingID;


        /// <summary>
        /// 44 bytes	Reserved
        /// </summary>
        /// <value>The reserved.</value>
        private readonly string _reserved;

        private System.DateTime _startTime;
        /// <summary>
        /// 8 bytes	Number of bytes in header record.
        /// </summary>
        /// <value>The size of the recording header.</value>
        private readonly int _recordHeaderSize;
        /// <summary>
        /// Seconds covered by one data record, not by the whole file; see StopTime for the total.
        /// </summary>
        public double Duration {
            get {
                return _duration;
            }
        }

        /// <summary>
        /// Duration of a record (in seconds)
        /// </summary>
        private readonly double _duration;

        private readonly int _numberOfSignals;

        private readonly int _numdataRecords;


        public int NumberOfSignals
        {
            get
            {
                return _numberOfSignals;
            }
        }


        /// <summary>
        /// 8 ascii	Number of data records (-1 if unknown).
        /// </summary>
        /// <value>The num data records.</value>
        public int NumDataRecords
        {
            get
            {
                return _numdataRecords;
            }
        }

        public EDFSignalInfos Signals
        {
            get { return _signalInfos; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is continuous.
        /// </summary>
        /// <value><c>true</c> if this instance is continuous; otherwise, <c>false</c>.</value>
        public bool IsContinuous
        {
            // A record is continuous unless the reserved field is exactly "EDF+D" (ordinal,
            // case-sensitive); plain EDF files and any other text count as continuous, unlike
            // IsEDFPlus, which ignores case and checks only the prefix.
            get { return !(string.Compare(_reserved, "EDF+D")==0); }
        }

        public bool IsEDFPlus
        {
            get { return _reserved.StartsWith("edf+",System.StringComparison.CurrentCultureIgnoreCase) ; }
        }

        #region internal methods
        /// <summary>
        /// Stores arguments unchecked; callers must pass already parsed values, with duration in
        /// seconds per data record.
        /// </summary>
        internal EDFHeader( string version,
                            string patientID,
                            string recodingID, 
                            System.DateTime startTime, 
                            string reserverd,
                            int recordHeaderSize,
                            int numDataRecords, 
                            double duration, 
                            int numberOfSignals, 
                            EDFSignalInfos infos)
        {
            _version = version;
            _patientID = patientID;
            _recordingID = recodingID;
            _reserved = reserverd;
            _startTime = startTime;
            _recordHeaderSize = recordHeaderSize;
            _duration = duration;
            _numberOfSignals = numberOfSignals;
            _numdataRecords = numDataRecords;
            _signalInfos = infos;
        }
        #endregion internal methods


        #region public methods
        public string Version
        {
            get { return _version; }
        }

        /// <summary>
        ///80 bytes	Local patient identification (mind item 3 of the additional EDF+ specs).
        /// </summary>
        /// <value>The patient ID.</value>
        public string PatientID
        {
            get { return _patientID; }
        }

        /// <summary>
        /// 80 bytes Local recording identification (mind item 4 of the additional EDF+ specs).
        /// </summary>
        /// <value>The recording ID.</value>
        public string RecordingID
        {
            get { return _recordingID; }
        }

        /// <summary>
        /// 44 bytes Reserved (mind item 5 of the additional EDF+ specs).
        /// </summary>
        /// <value>The reserved.</value>
        public string Reserved
        {
            get { return _reserved; }
        }

        public System.DateTime StartTime
        {
            get { return _startTime; }
        }

        /// <summary>
        /// Stop Time in case of continuous recordings
        /// </summary>
        /// <value>The stop time.</value>
        public System.DateTime StopTime
        {
            get
            {
                double offset = Duration;

                // Only continuous recordings span Duration times NumDataRecords; for a
                // discontinuous one the result covers just a single record. Example: 60 records of
                // 30 seconds starting 22:00:00 give 23:30:00.
                if (IsContinuous)
                {
                    // NumDataRecords may be -1 when unknown, which yields a stop time before the
                    // start time.
                    offset = offset * NumDataRecords;
                }

                return StartTime.AddSeconds(offset);
            }
        }


        /// <summary>
        /// Byte count of the header, so data records start at this offset in the file.
        /// </summary>
        public int RecordingHeaderSize
        {
            get { return _recordHeaderSize; }
        }
        #endregion public methods


    }
}
