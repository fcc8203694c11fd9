/*
 * Turns body-angle and accelerometer streams into consecutive position markers. Each Process call
 * reads one block from a synchronous reader built with the MinimumDuration span, and classifies
 * the averaged readings with PositionCalculator. When the class changes or data goes missing, it
 * closes the previous run at the block's start time, and Finalizing closes the last run. startTime
 * and lastPosition hold the open run between calls.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.Position;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using Maths = BraneRix.SignalProcessing.Maths;

internal sealed partial class PositionPhase : SignalAnalysisPhase
{
    private readonly PositionDetectorSettings settings;
    private SynchronousStreamReader reader;
    private readonly PositionCalculator calculator;
    private MarkerType lastPosition;
    private SignalType positionSignalType;
    private TimeSpan start;
    private DateTime startTime;

    public PositionPhase(PositionDetectorSettings settings)
    {
        lastPosition = FullTypes.Position.Unknown;

        this.settings = settings;
        // Left null without settings; Initialize then returns false before the calculator is used.
        calculator = settings != null ? new PositionCalculator(settings.MinimumUprightAngle) : null;
    }

    public override bool Initialize()
    {
        // Don't run if there are no parameters.
        if (settings == null)
            return false;

        // Need these streams.
        if (!Streams.Contains(Names.Streams.BodyAngle) || !Streams.Contains(Names.Streams.AccelerometerDc))
            return false;

        // Open streams for reading.
        reader = SynchronousStreamReader.CreateFromStreams(Streams,
            TimeSpan.FromSeconds(settings.MinimumDuration), Period);
        positionSignalType = Streams[Names.Streams.BodyAngle].Type;
        start = TimeSpan.FromSeconds(0.0);
        startTime = reader.StartTime;

        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        // Taken before reading, so a change found in this block is dated at the block's start.
        DateTime end = reader.CurrentTime;
        var data = reader.ReadSamples();
        if (data.ContainsKey(Names.Streams.BodyAngle) && data.ContainsKey(Names.Streams.AccelerometerDc))
        {
            var bodyAngleVector = data[Names.Streams.BodyAngle];

            double position = 0.0;
            var mean = Maths.Mean(new DoubleVector(bodyAngleVector));
            // Folds angles above 180 into the negative range (e.g. 270 becomes -90), so the
            // calculator gets a signed angle.
            if (mean > 180.0)
                mean = mean - 360.0;
            position = mean;

            double gravity = Maths.Mean(new DoubleVector(data[Names.Streams.AccelerometerDc]));

            var newPosition = calculator.Calculate(position, gravity);

            // Create new markers if position has changed.
            if (newPosition != lastPosition)
            {
                // OutputPosition runs before startTime and lastPosition are updated, so it still
                // sees the run that is ending.
                OutputPosition(end);
                startTime = end;
                lastPosition = newPosition;
            }
        }
        else
        {
            // Create new markers if position has gone missing.
            if (lastPosition != FullTypes.Position.Unknown)
            {
                OutputPosition(end);
                startTime = end;
            }
            // Missing data counts as Unknown. If the run was already Unknown, nothing is output
            // and its start time is kept, so consecutive gaps form one run.
            lastPosition = FullTypes.Position.Unknown;
        }

        return !reader.IsAtEnd;
    }

    public override void Finalizing()
    {
        // Closes whatever run is still open at the reader's current time.
        OutputPosition(reader.CurrentTime);
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
    }

    public override bool IsDone
    {
        get { return reader == null || reader.IsAtEnd; }
    }

    public override Expression ScoredMarkers
    {
        get
        {
            return FullTypes.Position.Left | FullTypes.Position.Right | FullTypes.Position.Prone |
                   FullTypes.Position.Supine | FullTypes.Position.Unknown | FullTypes.Position.Upright;
        }
    }
}
