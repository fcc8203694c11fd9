using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.SignalProcessing;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

/// <summary>
/// Scores the positions with the accelerometer channels (x,y,z)
/// </summary>
internal sealed class PositionDetectionPhase : SignalAnalysisPhase
{
    SynchronousStreamReader accelSignals;
    

    DateTime markerStart;
    SignalType signalType;
    TimeSpan overlap;
    MarkerType currentPosition = FullTypes.Position.Unknown;
    readonly PositionDetectorSettings aSettings;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="aSettings">Set of the settings to use in detector</param>
    public PositionDetectionPhase(PositionDetectorSettings aSettings)
    {
        this.aSettings = aSettings;
    }
    /// <summary>Initializes the detector according ot the specified parameters</summary>
    /// <returns>true if initialize successfull; false otherwise.</returns>
    public override bool Initialize()
    {
        //verify parameters
        if (this.aSettings == null)
            return false;
        //verify input
        if (!Streams.Contains(KnownStreamNames.Channels.Azimuth) || !Streams.Contains(KnownStreamNames.Channels.Inclination))
            return false;
        
        //create signal readers
        this.accelSignals = SynchronousStreamReader.CreateFromStreams(Streams, TimeSpan.FromSeconds(this.aSettings.MinimumDuration), Period);
        this.signalType = Streams[KnownStreamNames.Channels.Azimuth].Type;

        //set the start of marker to the begining of the period
        this.overlap = TimeSpan.FromSeconds(0);
        this.markerStart = accelSignals.StartTime;
        this.ConnectSessionEvents();
        return true;
    }
    /// <summary>Processes segments of data from the current position.</summary>
    /// <returns>false when processing is complete; true otherwise.</returns>
    public override bool Process()
    {
        DateTime currentTime = this.accelSignals.CurrentTime;
        Dictionary<String, Double[]> signals = this.accelSignals.ReadSamples();
        
        //if the streams are not empty
        if (signals.ContainsKey(KnownStreamNames.Channels.Azimuth) && signals.ContainsKey(KnownStreamNames.Channels.Inclination))
        {
            //calculate mean values to determine position
            double xx = Maths.Mean(signals[KnownStreamNames.Channels.Azimuth]);
            double yy = Maths.Mean(signals[KnownStreamNames.Channels.Inclination]);

            // Azimuths above 180 are wrapped to negative, so 270 becomes -90.
            if (xx > 180)
                xx = xx - 360;

            MarkerType newPosition = FullTypes.Position.Upright;

            // Inclination of 0.8 or more is read as upright; below -0.9 counts as supine whatever
            // the azimuth.
            if (yy < 0.8)
            {
                if (yy < -0.9)
                    newPosition = FullTypes.Position.Supine;

                else if (xx <= 45 && xx >= -45)
                    newPosition = FullTypes.Position.Supine;
                else if (xx > 45 && xx < 135)
                    newPosition = FullTypes.Position.Left;
                else if (xx < -45 && xx > -135)
                    newPosition = FullTypes.Position.Right;
                else
                    newPosition = FullTypes.Position.Prone;
            }
            //if the new position is different that the current position,
            if (newPosition != currentPosition)
            {
                //create a new marker with the old position.
                CreateEvent(currentTime);
                //set the new current position
                this.markerStart = currentTime;
                this.currentPosition = newPosition;
            }
        }//else if one of the streams are empty
        else
        {
            //if the new position is different that the current position,
            if (currentPosition != FullTypes.Position.Unknown)
            {
                //create a new marker with the old position.
                CreateEvent(currentTime);
            }
            //set the new current position
            currentPosition = FullTypes.Position.Unknown;
            // With either channel missing, the position becomes unknown and the next marker starts
            // at this time.
            this.markerStart = currentTime;
            
        }//EndIf
        //Verify if it is not the end of the period
        return !this.accelSignals.IsAtEnd;
    }

    private void CreateEvent(DateTime currentTime)
    {
        // Zero-length spans produce no marker.
        if (Math.Abs((currentTime - markerStart).TotalSeconds) > 0)
        {
            base.ScoreMarker(markerStart, currentTime, currentPosition, signalType, overlap);
        }//endif
    }
    /// <summary>Perform cleanup code associated with invoking the process routine</summary>
    public override void Finalizing()
    {
        // Writes out the last open position up to the final read time.
        CreateEvent(accelSignals.CurrentTime);
    }
    /// <summary>Called once before processing begins.</summary>
    /// <param name="sender">Object that raised the event</param>
    /// <param name="args">Event arguments for this event</param>
    protected override void StartSession(Object sender, StreamEventArgs args)
    {

    }
    /// <summary>Called once after processing is complete.</summary>
    /// <param name="sender">Object that raised the event</param>
    /// <param name="args">Event arguments for this event</param>
    protected override void EndSession(Object sender, StreamEventArgs args)
    {

    }
    /// <summary>Gets a value indicating if the detector is done processing or not.</summary>
    /// <value>
    /// true if the done processing; false otherwise.
    /// </value>
    public override Boolean IsDone
    {
        get
        {
            return accelSignals == null || accelSignals.IsAtEnd;
        }
    }
}
