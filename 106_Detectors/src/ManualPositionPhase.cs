/*
 * Classifies each sample of the position stream as a position marker type by testing the ranges in
 * ManualPositionDetectorSettings in a fixed order. ScorePosition is called when the classified
 * position changes and when a session ends. Initialize must run before Process: it opens the
 * stream, sets segmentStart to the stream time at position 0 and sets sampleDuration to one sample
 * period. StartSession later moves segmentStart to the session's start time. segmentStart,
 * sampleIndex, currentPosition and sampleDuration are fields that ScorePosition can use.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.Detectors.Position;

sealed partial class ManualPositionPhase : SignalAnalysisPhase
{
    private DateTime segmentStart;
    readonly ManualPositionDetectorSettings settings;
    /// <summary>
    /// Incremented once per sample, after any position change has been scored, so at a change it
    /// still holds the index of the first sample of the new position.
    /// </summary>
    private int sampleIndex;
    /// <summary>
    /// Starts as Unknown, so a first sample classified as Unknown does not trigger ScorePosition.
    /// </summary>
    private MarkerType currentPosition = FullTypes.Position.Unknown;
    /// <summary>
    /// One sample period derived from the sampling rate, for example 1.0 / 10 Hz gives 0.1 seconds;
    /// it stays zero until Initialize computes it.
    /// </summary>
    private TimeSpan sampleDuration = TimeSpan.Zero;

    public ManualPositionPhase(ManualPositionDetectorSettings settings)
    {
        this.settings = settings;
    }

    public override Expression ScoredMarkers
    {
        get {
            return FullTypes.Position.Left | FullTypes.Position.Right | FullTypes.Position.Prone
                | FullTypes.Position.Supine | FullTypes.Position.Unknown | FullTypes.Position.Upright;
        }
    }

    public override bool Initialize()
    {
        if (settings == null)
        {
            return false;
        }

        if (!Streams.Contains(Constants.PositionInputName))
        {
            return false;
        }
        Streams.Open(Constants.PositionInputName);

        segmentStart = Streams[Constants.PositionInputName].PositionToTime(0);
        sampleDuration = TimeSpan.FromSeconds(1.0 / Streams[Constants.PositionInputName].SamplingRate);
        ConnectSessionEvents();

        return true;
    }

    public override bool Process()
    {
        foreach (double value in Streams[Constants.PositionInputName].Read())
        {
            MarkerType position = FullTypes.Position.Unknown;
            // Ranges are tested in the order supine, left, right, prone, upright, and the first
            // match wins; bounds are inclusive, so with the defaults both 3200 and 3300 are
            // supine.
            if (value >= settings.SupineLowValue && value <= settings.SupineHighValue)
            {
                position = FullTypes.Position.Supine;
            }
            else if (value >= settings.LeftLowValue && value <= settings.LeftHighValue)
            {
                position = FullTypes.Position.Left;
            }
            else if (value >= settings.RightLowValue && value <= settings.RightHighValue)
            {
                position = FullTypes.Position.Right;
            }
            else if (value >= settings.ProneLowValue && value <= settings.ProneHighValue)
            {
                position = FullTypes.Position.Prone;
            }
            else if (settings.ScoreUpright && value >= settings.UprightLowValue && value <= settings.UprightHighValue)
            {
                position = FullTypes.Position.Upright;
            }

            // ScorePosition runs while currentPosition still holds the previous position, and only
            // afterwards is the new position stored.
            if (!position.IsTheSameTypeAs(currentPosition))
            {
                ScorePosition();
                currentPosition = position;
            }
            sampleIndex++;
        }
        // Returns true while the Streams collection reports that data remains.
        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        // The session's start time replaces the stream time at position 0 that Initialize stored.
        segmentStart = e.Time;
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        // Process calls ScorePosition only when the position changes, so this call covers the
        // position that is still open when the session ends.
        ScorePosition();
    }
}
