/*
 * Holds nine tunable values for a threshold-based detector and moves them to and from storage
 * under resolved key strings. The constructor sets defaults. Load replaces each value with a
 * stored one or with the same default, and Save writes each value with that default passed
 * alongside. The class declares no marker descriptions and five input sources.
 */
using BraneRix.ComponentModel;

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
    /// These defaults are repeated literally in Load and Save, so a changed default must be changed
    /// in all three places to stay consistent.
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

    protected override void Load()
    {
        // Each key here pairs with the same key at the matching position in Save; Window, for
        // example, uses one key and default 3 in both. Changing a key in only one of the two
        // methods breaks that pairing.
        LowThreshold = LoadIfExists(StringResolver.DecryptString(-1696396859), 5.0);
        HighThreshold = LoadIfExists(StringResolver.DecryptString(-1696396820), 65.0);
        Delay = LoadIfExists(StringResolver.DecryptString(-1696396812), 0);
        Ratio = LoadIfExists(StringResolver.DecryptString(-1696395776), 0.2);
        Factor = LoadIfExists(StringResolver.DecryptString(-1696395733), 2.0);
        Window = LoadIfExists(StringResolver.DecryptString(-1696395723), 3);
        Enabled = LoadIfExists(StringResolver.DecryptString(-1696395687), true);
        MergeShortEvents = LoadIfExists(StringResolver.DecryptString(-1696395651), true);
        RejectArtifacts = LoadIfExists(StringResolver.DecryptString(-1696395619), true);
    }

    protected override void Save()
    {
        SaveIfDirty(StringResolver.DecryptString(-1696396859), LowThreshold, 5.0);
        SaveIfDirty(StringResolver.DecryptString(-1696396820), HighThreshold, 65.0);
        SaveIfDirty(StringResolver.DecryptString(-1696396812), Delay, 0);
        SaveIfDirty(StringResolver.DecryptString(-1696395776), Ratio, 0.2);
        SaveIfDirty(StringResolver.DecryptString(-1696395733), Factor, 2.0);
        SaveIfDirty(StringResolver.DecryptString(-1696395723), Window, 3);
        SaveIfDirty(StringResolver.DecryptString(-1696395687), Enabled, true);
        SaveIfDirty(StringResolver.DecryptString(-1696395651), MergeShortEvents, true);
        SaveIfDirty(StringResolver.DecryptString(-1696395619), RejectArtifacts, true);
    }

    /// <summary>
    /// The properties are plain field wrappers with no checks, so nothing keeps LowThreshold below
    /// HighThreshold or Window and Delay non-negative.
    /// </summary>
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

    protected override void CreateMarkerDescriptions()
    {
     
    }

    protected override void CreateInputSources()
    {
        // Five input sources are described by resolved names, and only the first is passed true as
        // the second argument.
        AddInputSource(BraneRix.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396339), true));
        AddInputSource(BraneRix.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396351), false));
        AddInputSource(BraneRix.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396384), false));
        AddInputSource(BraneRix.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396790), false));
        AddInputSource(BraneRix.ComponentModel.KnownInputs.Describe(StringResolver.DecryptString(-1696396398), false));                      
    }
}
