/*
 * Holds four time spans and a ratio for a detector, with defaults of 1, 2, 3 and 30 seconds and a
 * ratio of 2 set in the constructor. Load and Save convert between these TimeSpan fields and plain
 * seconds, so storage only ever sees doubles. Both persistence methods reach the fields through
 * the plain getter and setter pairs, which are also what other code uses. The file also lists the
 * input channels the detector may use.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

/// <summary>
/// Encapsulates all of the configurable parameters
/// </summary>
internal sealed class DurationDetectorSettings : AppDetectorSettings
{
    private TimeSpan initialDuration;
    private TimeSpan secondDuration;
    private TimeSpan thirdDuration;
    private TimeSpan longDuration;
    private double ratio;

    /// <summary>constructor</summary>
    public DurationDetectorSettings()
    {
        // These are the same values Load falls back to, so a new instance and one loaded from
        // empty storage agree.
        SetInitialDuration(TimeSpan.FromSeconds(1));
        SetSecondDuration(TimeSpan.FromSeconds(2));
        SetThirdDuration(TimeSpan.FromSeconds(3));
        SetLongDuration(TimeSpan.FromSeconds(30));
        SetRatio(2);
    }

    /// <summary>Load settings from persistent storage</summary>
    protected override void Load()
    {
        // Stored values are seconds: a value of 1.5 becomes a TimeSpan of 1.5 seconds, and a
        // missing entry falls back to the constructor default.
        SetInitialDuration(TimeSpan.FromSeconds(LoadIfExists("", 1.0)));
        SetSecondDuration(TimeSpan.FromSeconds(LoadIfExists("", 2.0)));
        SetThirdDuration(TimeSpan.FromSeconds(LoadIfExists("", 3.0)));
        SetLongDuration(TimeSpan.FromSeconds(LoadIfExists("", 30.0)));
        SetRatio(LoadIfExists("", 2.0));
    }
    /// <summary>Save settings to persistent storage</summary>
    protected override void Save()
    {
        // TotalSeconds keeps fractions, so 1500 ms is written as 1.5; the third argument repeats
        // each default.
        SaveIfDirty("", GetInitialDuration().TotalSeconds, 1.0);
        SaveIfDirty("", GetSecondDuration().TotalSeconds, 2.0);
        SaveIfDirty("", GetThirdDuration().TotalSeconds, 3.0);
        SaveIfDirty("", GetLongDuration().TotalSeconds, 30.0);
        SaveIfDirty("", GetRatio(), 2.0);
    }
    /// <summary>Create the marker descriptions used in reporting</summary>
    protected override void CreateMarkerDescriptions()
    {

    }
    /// <summary>Create a list of required inputs</summary>
    protected override void CreateInputSources()
    {
        // Each input is described with the flag false, in the position where the inclination and
        // azimuth settings pass true.
        AddInputSource(KnownInputs.Describe("EEG 0A-A1", false));
        AddInputSource(KnownInputs.Describe("EEG 0A+A1", false));
        AddInputSource(KnownInputs.Describe("EEG 0A", false));
        AddInputSource(KnownInputs.Describe("EEG ", false));
        AddInputSource(KnownInputs.Describe("", false));
    }
    internal TimeSpan GetInitialDuration()
    {
        return initialDuration;
    }

    internal void SetInitialDuration(TimeSpan value)
    {
        initialDuration = value;
    }

    internal TimeSpan GetSecondDuration()
    {
        return secondDuration;
    }

    internal void SetSecondDuration(TimeSpan value)
    {
        secondDuration = value;
    }

    internal TimeSpan GetThirdDuration()
    {
        return thirdDuration;
    }

    internal void SetThirdDuration(TimeSpan value)
    {
        thirdDuration = value;
    }

    internal TimeSpan GetLongDuration()
    {
        return longDuration;
    }

    internal void SetLongDuration(TimeSpan value)
    {
        longDuration = value;
    }

    internal Double GetRatio()
    {
        return ratio;
    }

    internal void SetRatio(Double value)
    {
        ratio = value;
    }
}
