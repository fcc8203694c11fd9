/*
 * Holds the tunable parameters of a sleep stage detector as plain stored values: band cutoffs,
 * bout lengths, weights, note flags, thresholds, fractions, transition weights and recovery
 * factors. The constructor seeds every property with a default. ApplyDetectorSpecificSettings
 * reads each property from a DetectorSettingsDescription under a resolved string key, and
 * GetDetectorSpecificSettings writes it back under the same key, so the two lists line up one for
 * one. The remaining overrides declare the eight marker descriptions and four input sources, and
 * build a readable summary that rescales some values for display.
 */
using System;
using System.Text;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using static Lorvitor.ComponentModel.FullTypes;

/// <summary>
/// Settings for the sleep stage detector.
/// </summary>
internal sealed class SleepDetectorSettings : AppDetectorSettings
{
    #region Variables
    /// <summary>
    /// Band cutoff switches and frequencies; each has exactly one property, and nothing here checks
    /// that the low cutoff stays below the high one.
    /// </summary>
    private bool bUseLowCutoff;
    private bool bUseHighCutoff;
    private double dLowCutoffHz;
    private double dHighCutoffHz;

    //bout settings
    private double dShortBoutSeconds;
    /// <summary>
    /// Default bout lengths rise from 1 to 4 to 6 to 9 seconds, but no setter or loader enforces
    /// that order, so a loaded file can break it.
    /// </summary>
    private double dMediumBoutSeconds;
    private double dLongBoutSeconds;
    private double dMaxBoutSeconds;

    //weights
    private double dActiveWakeWeight;
    /// <summary>
    /// The three weights default to 1.0 and are shown as 100 in the summary, which multiplies each
    /// by 100.
    /// </summary>
    private double dWakeWeight;
    private double dSleepWeight;

    //notes
    private bool bShowArtifactNote;
    /// <summary>
    /// These two flags only decide whether the summary appends an extra resolved string; no other
    /// shown code reads them.
    /// </summary>
    private bool bShowMovementNote;

    //thresholds
    private double dSwsThreshold;
    /// <summary>
    /// Thresholds are stored as given, with no range check; the defaults are those written by the
    /// constructor and repeated as load fallbacks.
    /// </summary>
    private double dParadoxicalThreshold;
    private double dWakeThreshold;
    private double dArtifactRunSeconds;
    private double dMtThreshold;
    private double dAlphaBandRatio;
    private double dSpindleMinimum;
    private double dDeltaRatio;

    //fractions
    private double dActiveWakeFraction;
    /// <summary>
    /// ArtifactFraction and MtFraction are saved and loaded like the others, but the summary prints
    /// only the other four fractions.
    /// </summary>
    private double dWakeFraction;
    private double dSwsFraction;
    private double dParadoxicalFraction;
    private double dMtFraction;
    private double dArtifactFraction;

    //transition weights
    private double dEpochTransitionWeight;
    /// <summary>
    /// Transition weights default to values between 0.7 and 1.0; they are stored and persisted here
    /// and not used in any calculation in this class.
    /// </summary>
    private double dSwsTransitionWeight;
    private double dParadoxicalTransitionWeight;
    private double dMtTransitionWeight;
    private double dArtifactTransitionWeight;
    private double dWakeTransitionWeight;

    //recovery factors
    private double dSwsRecoveryFactor;
    /// <summary>
    /// Recovery factors default to values between 0.7 and 0.9 and, like the other groups, have no
    /// validation.
    /// </summary>
    private double dSpindleRecoveryFactor;
    private double dDeltaRecoveryFactor;
    private double dMinimumRecoveryFactor;
    private double dWakeRecoveryFactor;
    private double dMaxRecoveryFactor;
    #endregion

    /// <summary>
    /// The base constructor runs first, then every property is set through its setter, so a new
    /// instance never relies on the zero or false defaults of the backing fields.
    /// </summary>
    public SleepDetectorSettings() : base()
    {
        // Both cutoffs are enabled by default, at 0.0002 and 0.001; the summary multiplies these
        // by 1000 and shows 0.2 and 1.0.
        this.UseLowCutoff = true;
        this.UseHighCutoff = true;
        this.LowCutoffHz = 0.0002;
        this.HighCutoffHz = 0.001;

        // These defaults match the fallback arguments in ApplyDetectorSpecificSettings, so a key
        // missing at load time and a fresh instance give the same value; if a default changes,
        // both places must change.
        this.ShortBoutSeconds = 1.0;
        this.MediumBoutSeconds = 4.0;
        this.LongBoutSeconds = 6.0;
        this.MaxBoutSeconds = 9.0;

        this.ActiveWakeWeight = 1.0;
        this.WakeWeight = 1.0;
        this.SleepWeight = 1.0;

        this.ShowArtifactNote = false;
        this.ShowMovementNote = false;

        // Threshold defaults; each one is repeated as the fallback for its key in
        // ApplyDetectorSpecificSettings.
        this.SwsThreshold = 0.5;
        this.ParadoxicalThreshold = 1.45;
        this.WakeThreshold = 1.25;
        this.ArtifactRunSeconds = 3.0;
        this.MtThreshold = 1.15;
        this.AlphaBandRatio = 2.4;
        this.SpindleMinimum = 0.1;
        this.DeltaRatio = 1.5;

        // Fraction defaults; WakeFraction 0.3 appears as 30 in the summary after its
        // multiplication by 100.
        this.ActiveWakeFraction = 0.5;
        this.WakeFraction = 0.3;
        this.SwsFraction = 0.5;
        this.ParadoxicalFraction = 0.5;
        this.MtFraction = 0.5;
        this.ArtifactFraction = 0.7;

        // Transition weight defaults, kept in step with the fallbacks 1.0, 0.9, 0.9, 1.0, 0.8 and
        // 0.7 used at load time.
        this.EpochTransitionWeight = 1.0;
        this.SwsTransitionWeight = 0.9;
        this.ParadoxicalTransitionWeight = 0.9;
        this.MtTransitionWeight = 1.0;
        this.ArtifactTransitionWeight = 0.8;
        this.WakeTransitionWeight = 0.7;

        // Recovery factor defaults, kept in step with their load fallbacks.
        this.SwsRecoveryFactor = 0.8;
        this.SpindleRecoveryFactor = 0.8;
        this.DeltaRecoveryFactor = 0.9;
        this.MinimumRecoveryFactor = 0.7;
        this.WakeRecoveryFactor = 0.7;
        this.MaxRecoveryFactor = 0.8;
    }

    #region Cutoff Parameters

    /// <summary>
    /// Each property below is a direct pass-through to its field with no validation or change
    /// notification, so any value, including negative or reversed cutoffs, is kept as given.
    /// </summary>
    public bool UseLowCutoff
    {
        get { return this.bUseLowCutoff; }
        set { bUseLowCutoff = value; }
    }

    public bool UseHighCutoff
    {
        get { return this.bUseHighCutoff; }
        set { bUseHighCutoff = value; }
    }

    /// <summary>
    /// The value is taken as hertz; only the summary rescales it, by 1000, for display.
    /// </summary>
    public double LowCutoffHz
    {
        get { return this.dLowCutoffHz; }
        set { dLowCutoffHz = value; }
    }

    public double HighCutoffHz
    {
        get { return this.dHighCutoffHz; }
        set { dHighCutoffHz = value; }
    }
    #endregion

    #region Bout Parameters

    /// <summary>
    /// Bout lengths are in seconds, as the names state; they are read by the summary and by the
    /// load and save methods.
    /// </summary>
    public double ShortBoutSeconds
    {
        get { return this.dShortBoutSeconds; }
        set { dShortBoutSeconds = value; }
    }

    public double MediumBoutSeconds
    {
        get { return this.dMediumBoutSeconds; }
        set { dMediumBoutSeconds = value; }
    }

    public double LongBoutSeconds
    {
        get { return this.dLongBoutSeconds; }
        set { dLongBoutSeconds = value; }
    }

    public double MaxBoutSeconds
    {
        get { return this.dMaxBoutSeconds; }
        set { dMaxBoutSeconds = value; }
    }
    #endregion

    #region Weights

    public double ActiveWakeWeight
    {
        get { return this.dActiveWakeWeight; }
        set { dActiveWakeWeight = value; }
    }

    public double WakeWeight
    {
        get { return this.dWakeWeight; }
        set { dWakeWeight = value; }
    }

    public double SleepWeight
    {
        get { return this.dSleepWeight; }
        set { dSleepWeight = value; }
    }
    #endregion

    #region Notes

    public bool ShowArtifactNote
    {
        get { return this.bShowArtifactNote; }
        set { bShowArtifactNote = value; }
    }

    public bool ShowMovementNote
    {
        get { return this.bShowMovementNote; }
        set { bShowMovementNote = value; }
    }
    #endregion

    #region Thresholds

    /// <summary>
    /// Threshold values are used here only for persistence and the summary.
    /// </summary>
    public double SwsThreshold
    {
        get { return this.dSwsThreshold; }
        set { dSwsThreshold = value; }
    }

    public double ParadoxicalThreshold
    {
        get { return this.dParadoxicalThreshold; }
        set { dParadoxicalThreshold = value; }
    }

    public double WakeThreshold
    {
        get { return this.dWakeThreshold; }
        set { dWakeThreshold = value; }
    }

    public double ArtifactRunSeconds
    {
        get { return this.dArtifactRunSeconds; }
        set { dArtifactRunSeconds = value; }
    }

    public double MtThreshold
    {
        get { return this.dMtThreshold; }
        set { dMtThreshold = value; }
    }

    public double AlphaBandRatio
    {
        get { return this.dAlphaBandRatio; }
        set { dAlphaBandRatio = value; }
    }

    public double SpindleMinimum
    {
        get { return this.dSpindleMinimum; }
        set { dSpindleMinimum = value; }
    }

    public double DeltaRatio
    {
        get { return this.dDeltaRatio; }
        set { dDeltaRatio = value; }
    }
    #endregion

    #region Fractions

    /// <summary>
    /// Fractions are stored as values such as 0.5 and printed as percentages in the summary.
    /// </summary>
    public double ActiveWakeFraction
    {
        get { return this.dActiveWakeFraction; }
        set { dActiveWakeFraction = value; }
    }

    public double WakeFraction
    {
        get { return this.dWakeFraction; }
        set { dWakeFraction = value; }
    }

    public double SwsFraction
    {
        get { return this.dSwsFraction; }
        set { dSwsFraction = value; }
    }

    public double ParadoxicalFraction
    {
        get { return this.dParadoxicalFraction; }
        set { dParadoxicalFraction = value; }
    }

    public double MtFraction
    {
        get { return this.dMtFraction; }
        set { dMtFraction = value; }
    }

    public double ArtifactFraction
    {
        get { return this.dArtifactFraction; }
        set { dArtifactFraction = value; }
    }
    #endregion

    #region Transition Weights

    /// <summary>
    /// Transition weights are persisted and not formatted into the summary.
    /// </summary>
    public double EpochTransitionWeight
    {
        get { return this.dEpochTransitionWeight; }
        set { dEpochTransitionWeight = value; }
    }

    public double SwsTransitionWeight
    {
        get { return this.dSwsTransitionWeight; }
        set { dSwsTransitionWeight = value; }
    }

    public double ParadoxicalTransitionWeight
    {
        get { return this.dParadoxicalTransitionWeight; }
        set { dParadoxicalTransitionWeight = value; }
    }

    public double MtTransitionWeight
    {
        get { return this.dMtTransitionWeight; }
        set { dMtTransitionWeight = value; }
    }

    public double ArtifactTransitionWeight
    {
        get { return this.dArtifactTransitionWeight; }
        set { dArtifactTransitionWeight = value; }
    }

    public double WakeTransitionWeight
    {
        get { return this.dWakeTransitionWeight; }
        set { dWakeTransitionWeight = value; }
    }
    #endregion

    #region Recovery Factors

    /// <summary>
    /// Recovery factors are persisted only; none of them appears in the summary.
    /// </summary>
    public double SwsRecoveryFactor
    {
        get { return this.dSwsRecoveryFactor; }
        set { dSwsRecoveryFactor = value; }
    }

    public double SpindleRecoveryFactor
    {
        get { return this.dSpindleRecoveryFactor; }
        set { dSpindleRecoveryFactor = value; }
    }

    public double DeltaRecoveryFactor
    {
        get { return this.dDeltaRecoveryFactor; }
        set { dDeltaRecoveryFactor = value; }
    }

    public double MinimumRecoveryFactor
    {
        get { return this.dMinimumRecoveryFactor; }
        set { dMinimumRecoveryFactor = value; }
    }

    public double WakeRecoveryFactor
    {
        get { return this.dWakeRecoveryFactor; }
        set { dWakeRecoveryFactor = value; }
    }

    public double MaxRecoveryFactor
    {
        get { return this.dMaxRecoveryFactor; }
        set { dMaxRecoveryFactor = value; }
    }
    #endregion

    #region LoadSaveSettings
    /// <summary>
    /// Reads all 39 properties, each under the same resolved key that GetDetectorSpecificSettings
    /// writes, passing the constructor's default as the second argument of LoadIfExists. A new
    /// property must get a matching key here and in the save method, or it will not persist.
    /// </summary>
    protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
        // The order of these calls does not matter, since each key sets only its own property;
        // what must match the save method is the key paired with each property.
        this.ShowArtifactNote = settingsDescription.LoadIfExists(StringResolver.GetString(587980115), false);
        this.ShowMovementNote = settingsDescription.LoadIfExists(StringResolver.GetString(587980159), false);
        this.ActiveWakeFraction = settingsDescription.LoadIfExists(StringResolver.GetString(587980425), 0.5);
        this.WakeFraction = settingsDescription.LoadIfExists(StringResolver.GetString(587980436), 0.3);
        this.SwsFraction = settingsDescription.LoadIfExists(StringResolver.GetString(587980473), 0.5);
        this.ParadoxicalFraction = settingsDescription.LoadIfExists(StringResolver.GetString(587980486), 0.5);
        this.MtFraction = settingsDescription.LoadIfExists(StringResolver.GetString(587980498), 0.5);
        this.ArtifactFraction = settingsDescription.LoadIfExists(StringResolver.GetString(587980541), 0.7);
        this.SwsThreshold = settingsDescription.LoadIfExists(StringResolver.GetString(587980296), 0.5);
        this.ParadoxicalThreshold = settingsDescription.LoadIfExists(StringResolver.GetString(587980308), 1.45);
        this.WakeThreshold = settingsDescription.LoadIfExists(StringResolver.GetString(587980351), 1.25);
        this.ArtifactRunSeconds = settingsDescription.LoadIfExists(StringResolver.GetString(587980363), 3.0);
        this.MtThreshold = settingsDescription.LoadIfExists(StringResolver.GetString(587980374), 1.15);
        this.AlphaBandRatio = settingsDescription.LoadIfExists(StringResolver.GetString(587980388), 2.4);
        this.SpindleMinimum = settingsDescription.LoadIfExists(StringResolver.GetString(587980402), 0.1);
        this.DeltaRatio = settingsDescription.LoadIfExists(StringResolver.GetString(587980702), 1.5);
        // The cutoff keys are read as doubles for the frequencies and as bools for the switches,
        // matching the types written by the save method.
        this.LowCutoffHz = settingsDescription.LoadIfExists(StringResolver.GetString(587980712), 0.0002);
        this.HighCutoffHz = settingsDescription.LoadIfExists(StringResolver.GetString(587980749), 0.001);
        this.UseLowCutoff = settingsDescription.LoadIfExists(StringResolver.GetString(587980754), true);
        this.UseHighCutoff = settingsDescription.LoadIfExists(StringResolver.GetString(587980795), true);
        this.ShortBoutSeconds = settingsDescription.LoadIfExists(StringResolver.GetString(587980548), 1.0);
        this.MediumBoutSeconds = settingsDescription.LoadIfExists(StringResolver.GetString(587980588), 4.0);
        this.LongBoutSeconds = settingsDescription.LoadIfExists(StringResolver.GetString(587980595), 6.0);
        this.MaxBoutSeconds = settingsDescription.LoadIfExists(StringResolver.GetString(587980635), 9.0);
        this.ActiveWakeWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587980642), 1.0);
        this.WakeWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976836), 1.0);
        this.SleepWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976870), 1.0);
        this.EpochTransitionWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976906), 1.0);
        this.SwsTransitionWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976927), 0.9);
        this.ParadoxicalTransitionWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976915), 0.9);
        this.MtTransitionWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976936), 1.0);
        this.ArtifactTransitionWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976957), 0.8);
        this.WakeTransitionWeight = settingsDescription.LoadIfExists(StringResolver.GetString(587976944), 0.7);
        this.SwsRecoveryFactor = settingsDescription.LoadIfExists(StringResolver.GetString(587976708), 0.8);
        this.SpindleRecoveryFactor = settingsDescription.LoadIfExists(StringResolver.GetString(587976728), 0.8);
        this.DeltaRecoveryFactor = settingsDescription.LoadIfExists(StringResolver.GetString(587976747), 0.9);
        this.MinimumRecoveryFactor = settingsDescription.LoadIfExists(StringResolver.GetString(587976766), 0.7);
        this.WakeRecoveryFactor = settingsDescription.LoadIfExists(StringResolver.GetString(587976755), 0.7);
        this.MaxRecoveryFactor = settingsDescription.LoadIfExists(StringResolver.GetString(587976775), 0.8);
    }

    /// <summary>
    /// Writes the same 39 properties under the same keys, in the same order, that
    /// ApplyDetectorSpecificSettings reads.
    /// </summary>
    protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
        settingsDescription.Add(StringResolver.GetString(587980115), this.ShowArtifactNote);
        settingsDescription.Add(StringResolver.GetString(587980159), this.ShowMovementNote);
        settingsDescription.Add(StringResolver.GetString(587980425), this.ActiveWakeFraction);
        settingsDescription.Add(StringResolver.GetString(587980436), this.WakeFraction);
        settingsDescription.Add(StringResolver.GetString(587980473), this.SwsFraction);
        settingsDescription.Add(StringResolver.GetString(587980486), this.ParadoxicalFraction);
        settingsDescription.Add(StringResolver.GetString(587980498), this.MtFraction);
        settingsDescription.Add(StringResolver.GetString(587980541), this.ArtifactFraction);
        settingsDescription.Add(StringResolver.GetString(587980296), this.SwsThreshold);
        settingsDescription.Add(StringResolver.GetString(587980308), this.ParadoxicalThreshold);
        settingsDescription.Add(StringResolver.GetString(587980351), this.WakeThreshold);
        settingsDescription.Add(StringResolver.GetString(587980363), this.ArtifactRunSeconds);
        settingsDescription.Add(StringResolver.GetString(587980374), this.MtThreshold);
        settingsDescription.Add(StringResolver.GetString(587980388), this.AlphaBandRatio);
        settingsDescription.Add(StringResolver.GetString(587980402), this.SpindleMinimum);
        settingsDescription.Add(StringResolver.GetString(587980702), this.DeltaRatio);
        settingsDescription.Add(StringResolver.GetString(587980712), this.LowCutoffHz);
        settingsDescription.Add(StringResolver.GetString(587980749), this.HighCutoffHz);
        settingsDescription.Add(StringResolver.GetString(587980754), this.UseLowCutoff);
        settingsDescription.Add(StringResolver.GetString(587980795), this.UseHighCutoff);
        settingsDescription.Add(StringResolver.GetString(587980548), this.ShortBoutSeconds);
        settingsDescription.Add(StringResolver.GetString(587980588), this.MediumBoutSeconds);
        settingsDescription.Add(StringResolver.GetString(587980595), this.LongBoutSeconds);
        settingsDescription.Add(StringResolver.GetString(587980635), this.MaxBoutSeconds);
        settingsDescription.Add(StringResolver.GetString(587980642), this.ActiveWakeWeight);
        settingsDescription.Add(StringResolver.GetString(587976836), this.WakeWeight);
        settingsDescription.Add(StringResolver.GetString(587976870), this.SleepWeight);
        settingsDescription.Add(StringResolver.GetString(587976906), this.EpochTransitionWeight);
        settingsDescription.Add(StringResolver.GetString(587976927), this.SwsTransitionWeight);
        settingsDescription.Add(StringResolver.GetString(587976915), this.ParadoxicalTransitionWeight);
        settingsDescription.Add(StringResolver.GetString(587976936), this.MtTransitionWeight);
        settingsDescription.Add(StringResolver.GetString(587976957), this.ArtifactTransitionWeight);
        settingsDescription.Add(StringResolver.GetString(587976944), this.WakeTransitionWeight);
        settingsDescription.Add(StringResolver.GetString(587976708), this.SwsRecoveryFactor);
        settingsDescription.Add(StringResolver.GetString(587976728), this.SpindleRecoveryFactor);
        settingsDescription.Add(StringResolver.GetString(587976747), this.DeltaRecoveryFactor);
        settingsDescription.Add(StringResolver.GetString(587976766), this.MinimumRecoveryFactor);
        settingsDescription.Add(StringResolver.GetString(587976755), this.WakeRecoveryFactor);
        settingsDescription.Add(StringResolver.GetString(587976775), this.MaxRecoveryFactor);
    }
    #endregion

    #region Markers
    /// <summary>
    /// Declares eight markers, each with its own colour, a 10 second duration and the same two
    /// flags, false and true; the label text comes from a resolved string.
    /// </summary>
    protected override void CreateMarkerDescriptions()
    {
        // Sleep marker descriptions
        AddMarkerDescription(Sleep.ActiveWake, StringResolver.GetString(587976794), System.Drawing.Color.Orange, TimeSpan.FromSeconds(10), false, true);
        AddMarkerDescription(Sleep.Wake, StringResolver.GetString(587976786), System.Drawing.Color.Yellow, TimeSpan.FromSeconds(10), false, true);
        AddMarkerDescription(Sleep.Paradoxical, StringResolver.GetString(587976810), System.Drawing.Color.Red, TimeSpan.FromSeconds(10), false, true);
        AddMarkerDescription(Sleep.SWS, StringResolver.GetString(587976802), System.Drawing.Color.Green, TimeSpan.FromSeconds(10), false, true);
        AddMarkerDescription(Sleep.MT, StringResolver.GetString(587976826), System.Drawing.Color.Black, TimeSpan.FromSeconds(10), false, true);
        AddMarkerDescription(Sleep.Artifact, StringResolver.GetString(587976818), System.Drawing.Color.Gray, TimeSpan.FromSeconds(10), false, true);
        AddMarkerDescription(Sleep.SWS1, StringResolver.GetString(587977098), System.Drawing.Color.DarkGreen, TimeSpan.FromSeconds(10), false, true);
        AddMarkerDescription(Sleep.SWS2, StringResolver.GetString(587977090), System.Drawing.Color.Blue, TimeSpan.FromSeconds(10), false, true);
    }
    #endregion

    #region Input Sources
    /// <summary>
    /// Registers four input sources in order; the first three pass 60.0 as an extra argument and
    /// the fourth uses the overload without it.
    /// </summary>
    protected override void CreateInputSources()
    {
        // The program's names for the four rodent inputs, as RodentSleepScoringSettings asks for them (the Inputs,
        // which KnownInputs registers; the part named them by the same hidden strings).
        AddInputSource(KnownInputs.Describe(StringResolver.GetString(587975190), true), 60.0);
        // The first call passed true to KnownInputs.Describe, while this one and the two after it
        // pass false. Its key id, 587975190, is also the id that PowerbandFuzzyDetector passes to
        // its base constructor.
        AddInputSource(KnownInputs.Describe(StringResolver.GetString(587975268), false), 60.0);
        AddInputSource(KnownInputs.Describe(StringResolver.GetString(587975288), false), 60.0);

        // This source is added without the numeric argument that the first three sources pass.
        AddInputSource(KnownInputs.Describe(StringResolver.GetString(587974795), false));
    }
    #endregion

    #region DescribeSettings
    /// <summary>
    /// Builds the summary by appending formatted resolved strings in a fixed order; each format
    /// string places its arguments by position, so reordering the arguments changes the output.
    /// </summary>
    protected override string GetSettingsSummary()
    {
        StringBuilder sb = new StringBuilder();
        // The four bout lengths go in from short to max as arguments 0 to 3.
        sb.Append(string.Format(StringResolver.GetString(587977114),
                                ShortBoutSeconds,
                                MediumBoutSeconds,
                                LongBoutSeconds,
                                MaxBoutSeconds));
        sb.Append(string.Format(StringResolver.GetString(587976987),
                                SwsThreshold,
                                ParadoxicalThreshold));
        sb.Append(string.Format(StringResolver.GetString(587977429),
                                WakeThreshold,
                                ArtifactRunSeconds));
        sb.Append(string.Format(StringResolver.GetString(587977636),
                                MtThreshold,
                                AlphaBandRatio));
        sb.Append(string.Format(StringResolver.GetString(587977880),
                                SpindleMinimum,
                                DeltaRatio));
        // The note strings are appended only when their flags are set, so with the default false
        // flags neither appears.
        if (ShowArtifactNote)
            sb.Append(StringResolver.GetString(587977788));
        if (ShowMovementNote)
            sb.Append(StringResolver.GetString(587977808));
        sb.AppendLine();
        // Fractions are scaled by 100 for percent display; with the defaults the arguments are 30,
        // 50, 50 and 50, in the order wake, active wake, paradoxical, SWS.
        sb.Append(string.Format(StringResolver.GetString(587978115),
                                WakeFraction * 100.0,
                                ActiveWakeFraction * 100.0,
                                ParadoxicalFraction * 100.0,
                                SwsFraction * 100.0));
        sb.AppendLine();
        // Cutoffs are multiplied by 1000; the defaults 0.0002 and 0.001 become 0.2 and 1.0. The
        // switch flags are not included, so disabled cutoffs still print their values.
        sb.Append(string.Format(StringResolver.GetString(587978233), (LowCutoffHz * 1000), (HighCutoffHz * 1000)));
        // Weights are scaled by 100, so the default 1.0 of each shows as 100.
        sb.Append(string.Format(StringResolver.GetString(587978397),
                                ActiveWakeWeight * 100.0,
                                WakeWeight * 100.0,
                                SleepWeight * 100.0));
        // There is no trailing newline after the last weights line; the only line breaks come from
        // the two AppendLine calls.
        return sb.ToString();
    }
    #endregion
}
