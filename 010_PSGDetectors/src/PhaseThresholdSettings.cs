using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

/// <summary>
/// Holds the threshold detector settings; the constructor, Load and Save all use the same default
/// for each property, so a default must be changed in all three places together.
/// </summary>
internal sealed class PhaseThresholdSettings : AppDetectorSettings
{
    private double LowThreshold_;
    private double HighThreshold_;
    private int Delay_;
    private double Ratio_;
    private double Factor_;
    private int Window_;
    private bool Enabled_;
    private bool MergeShortEvents_;
    private bool RejectArtifacts_;

    /// <summary>
    /// These defaults match the fallbacks passed to LoadIfExists and SaveIfDirty below.
    /// </summary>
    public PhaseThresholdSettings()
    {
        LowThreshold = 5.0;
        HighThreshold = 65.0;
        Delay = 0;
        Ratio = 0.2;
        Factor = 2.0;
        Window = 3;
        Enabled = true;
        MergeShortEvents = true;
        RejectArtifacts = true;
    }

    protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
        // Each key is read with its default as fallback, so a missing entry leaves the constructor
        // value in place.
        LowThreshold = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696396859), 5.0);
        HighThreshold = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696396820), 65.0);
        Delay = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696396812), 0);
        Ratio = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696395776), 0.2);
        Factor = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696395733), 2.0);
        Window = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696395723), 3);
        Enabled = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696395687), true);
        MergeShortEvents = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696395651), true);
        RejectArtifacts = settingsDescription.LoadIfExists(StringResolver.DecryptString(-1696395619), true);
    }

    protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
        // Each key is paired with the same default as in Load; changing one without the other
        // makes saved and loaded values disagree.
        settingsDescription.Add(StringResolver.DecryptString(-1696396859), LowThreshold);
        settingsDescription.Add(StringResolver.DecryptString(-1696396820), HighThreshold);
        settingsDescription.Add(StringResolver.DecryptString(-1696396812), Delay);
        settingsDescription.Add(StringResolver.DecryptString(-1696395776), Ratio);
        settingsDescription.Add(StringResolver.DecryptString(-1696395733), Factor);
        settingsDescription.Add(StringResolver.DecryptString(-1696395723), Window);
        settingsDescription.Add(StringResolver.DecryptString(-1696395687), Enabled);
        settingsDescription.Add(StringResolver.DecryptString(-1696395651), MergeShortEvents);
        settingsDescription.Add(StringResolver.DecryptString(-1696395619), RejectArtifacts);
    }

    public double LowThreshold
    {
        get{ return LowThreshold_; }
        set{ LowThreshold_ = value; }
    }

    public double HighThreshold
    {
        get{ return HighThreshold_; }
        set{ HighThreshold_ = value; }
    }

    public int Delay
    {
        get{ return Delay_; }
        set{ Delay_ = value; }
    }

    public double Ratio
    {
        get{ return Ratio_; }
        set{ Ratio_ = value; }
    }

    public double Factor
    {
        get{ return Factor_; }
        set{ Factor_ = value; }
    }

    public int Window
    {
        get{ return Window_; }
        set{ Window_ = value; }
    }

    public bool Enabled
    {
        get{ return Enabled_; }
        set{ Enabled_ = value; }
    }

    public bool MergeShortEvents
    {
        get{ return MergeShortEvents_; }
        set{ MergeShortEvents_ = value; }
    }

    public bool RejectArtifacts
    {
        get{ return RejectArtifacts_; }
        set{ RejectArtifacts_ = value; }
    }

    /// <summary>
    /// No marker descriptions are registered for this detector.
    /// </summary>
    protected override void CreateMarkerDescriptions()
    {
     
    }

    protected override void CreateInputSources()
    {
        // Only the first input source is passed true; the other four are passed false.
        AddInputSource(Lorvitor.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396339), true));
        AddInputSource(Lorvitor.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396351), false));
        AddInputSource(Lorvitor.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396384), false));
        AddInputSource(Lorvitor.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396790), false));
        AddInputSource(Lorvitor.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396398), false));                      
    }
}
