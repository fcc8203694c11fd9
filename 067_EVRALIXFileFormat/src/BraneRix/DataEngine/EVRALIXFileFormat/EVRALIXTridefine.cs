/*
 * Holds the fields of one tri-define record as read from a file: size, time, link, subject ID and
 * location, all fixed at construction by internal code. InitFileData uses its Time as the
 * recording start. Bins starts as a new EVRALIXBins instance that callers fill through the Bins
 * property.
 */
using System;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// Tri-Define record
    /// </summary>
    public class EVRALIXTridefine
    {
        uint _recordSize;
        DateTime _time;
        uint _link;
        string _subjectID;
        string _location;

        EVRALIXBins _bins;

        internal EVRALIXTridefine(uint recordSize, DateTime time, uint link, string subjectID, string location)
        {
            _recordSize = recordSize;
            _time = time;
            _link = link;
            _subjectID = subjectID;
            _location = location;
            _bins = new EVRALIXBins();
        }

        public uint RecordSize { get { return _recordSize; } }

        public DateTime Time { get { return _time; } }

        public uint Link { get { return _link; } }

        public string SubjectID { get { return _subjectID; } }

        public string Location { get { return _location; } }

        public EVRALIXBins Bins { get { return _bins; } }
    }    
}
