using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine.EDFFileFormat;
using System;

/// <summary>
/// Builds EDF+ annotation record text. markerIndex is a cursor into arrayMarkers that is shared by
/// every method, so calls must run in record order.
/// </summary>
internal sealed class EdfAnnotationSignal : EDFSignalInfo
{
    #region Instance Fields

    private readonly Marker[] arrayMarkers;
    private int markerIndex;
    private readonly DateTime recordingStartTime;
    private readonly double epochLengthInSeconds;    

    #endregion

    /// <summary>
    /// The EDF+ annotation signal ("EDF Annotations") of an export: its markers in time order, written record by
    /// record from the recording's start, each record epochLengthInSeconds long.
    /// </summary>
    public EdfAnnotationSignal(Marker[] markers, DateTime recordingStartTime, double epochLengthInSeconds, int samplesPerRecord)
        : base(EDFConstants.EdfAnnotationsLabel, string.Empty, string.Empty, -1, 1, -32768, 32767, string.Empty, samplesPerRecord, string.Empty, double.NaN, double.NaN)
    {
        arrayMarkers = markers;
        this.recordingStartTime = recordingStartTime;
        this.epochLengthInSeconds = epochLengthInSeconds;
    }

    public int GetByteCapacity()
    {
        // EDF samples are 2 bytes each. Example: 30 samples per record give 60 characters.
        return NumberOfSamplesInDataRecord * 2;
    }

    public string BuildRecordText(TimeSpan epochStartTimeSpan)
    {
        // did we exhaust the available scorings?
        // if so pad with the rest of the (equal) marker bytes
        string nextMarkerString = GetMarkerString(epochStartTimeSpan);
        // Appends markers whose onset is no later than one epoch after this record's start.
        while (nextMarkerString.Length < GetByteCapacity() && GetNextScoreHasValue())
        {
            var tempStr = GetNextScoringString(epochStartTimeSpan.Add(TimeSpan.FromSeconds(epochLengthInSeconds)));
            if (tempStr.IsNullOrWhiteSpace())
            {
                break;
            }
            if (tempStr.Length + nextMarkerString.Length > GetByteCapacity())
            {
                //Adding this marker would make the markers bigger than the edf epoch buffer. 
                //We need to put that marker on the next epoch
                markerIndex--;
                break;
            }
            nextMarkerString += tempStr;
        }

        if (nextMarkerString.Length < GetByteCapacity())
        {
            // Fills the remainder with NULs. The Substring cuts the time-keeping text if it alone
            // exceeds capacity.
            nextMarkerString = nextMarkerString.PadRight(GetByteCapacity(), '\0');
        }
        return nextMarkerString.Substring(0, GetByteCapacity());
    }

    private string GetMarkerString(TimeSpan epochStartTimeSpan)
    {
        // The record's onset followed by two char-20 separators, the list ended by a NUL.
        return ToEdfSeconds(epochStartTimeSpan) + new string(EDFConstants.ElementSeperator, 2) + EDFConstants.TalSeperator;
    }

    public TimeSpan? GetNextOnset()
    {
        Marker lastScoring = GetNextValidScoring();

        if (lastScoring == null)
        {
            return null;
        }

        // Steps back so this is a peek; the same marker is still written later.
        markerIndex--;
        return lastScoring.Period.From - recordingStartTime;
    }

    private string GetNextScoringString(TimeSpan latestStart)
    {
        Marker nextScoring = GetNextValidScoring();

        if (nextScoring == null)
        {
            return null;
        }

        //The next scoring starts after the given time, so it belongs to a later record
        if (nextScoring.Period.From - recordingStartTime > latestStart)
        {
            // Puts the marker back so a later record can write it.
            markerIndex--;
            return null;
        }

        TimeSpan scoringStart = nextScoring.Period.From - recordingStartTime;
        TimeSpan scoringPeriod = nextScoring.Period.Duration;

        string nextScoringString = ToEdfSeconds(scoringStart);

        //If we have a valid score duration, we do append it at the end.
        if (scoringPeriod != TimeSpan.Zero && scoringPeriod.TotalSeconds > 0)
        {
            // The duration follows char 21. Example: 30 s gives "30.000000".
            nextScoringString += EDFConstants.DurationSeperator + scoringPeriod.TotalSeconds.ToString("F6").Replace(',', '.');
        }

        // Onset, optional duration, then the key, each part closed by char 20, the list ended by a NUL.
        return nextScoringString + EDFConstants.ElementSeperator + nextScoring.Key.ToString() + EDFConstants.ElementSeperator + EDFConstants.TalSeperator;
    }

    private Marker GetNextValidScoring()
    {
        if (!GetNextScoreHasValue())
        {
            return null;
        }

        Marker ridGetsRetrieved = arrayMarkers[markerIndex];
        markerIndex++;

        // Markers that are null or have a blank key are skipped, one recursive call per skipped
        // marker, until a valid one is found or the array ends.
        if (ridGetsRetrieved?.Key == null || ridGetsRetrieved.Key.ToString().IsNullOrWhiteSpace())
        {
            return GetNextValidScoring();
        }

        return ridGetsRetrieved;
    }

    private string ToEdfSeconds(TimeSpan ts)
    {
        // Six decimals with a dot regardless of culture. Example: 90.5 s gives "90.500000".
        return ts.TotalSeconds.ToString("F6").Replace(',', '.');
    }

    private bool GetNextScoreHasValue()
    {
        return arrayMarkers != null && markerIndex < arrayMarkers.Length;
    }

    public override string ToString()
    {
        return string.Format("EDF Markers:{0}", GetByteCapacity());
    }
}
