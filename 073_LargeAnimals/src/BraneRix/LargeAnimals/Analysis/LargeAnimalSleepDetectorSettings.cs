/*
 * Holds the tunable values of the large-animal sleep detector and moves them between fields,
 * internal properties and a keyed DetectorSettingsDescription. ApplyDetectorSpecificSettings reads
 * each key with a fallback equal to the field initializer, and GetDetectorSpecificSettings writes
 * the same 25 keys in the same order. GetSettingsSummary builds a short text from three thresholds
 * and three flags, while CreateMarkerDescriptions and CreateInputSources register marker types and
 * inputs with the AppDetectorSettings base. The property page edits four of the numbers and the
 * three flags through the internal properties, dividing three of those numbers by 1000 on the way
 * in.
 */
using System;
using System.Linq;
using System.Text;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;

namespace BraneRix.LargeAnimals.Analysis
  {
  public partial class LargeAnimalSleepDetectorSettings : AppDetectorSettings
    {
    #region Members

    /// <summary>
    /// Default 1.0; persisted as MinAmplitude and exposed as BaseDuration, which the property page
    /// shows without scaling.
    /// </summary>
    double mMinAmplitude = 1.0; 
    /// <summary>
    /// Default 0.0002; key MinSlope, property LowFrequency. The page shows it as 0.2 and the
    /// summary as 200.
    /// </summary>
    double mMinSlope = 0.0002;
    /// <summary>
    /// Default 0.001; key MinRelativeSlope, property HighFrequency; printed last in the summary.
    /// </summary>
    double mMinRelativeSlope = (1 / 1000.0);
    /// <summary>
    /// Default 0.001; key MinArtifactAmplitude, property MidFrequency; printed second in the
    /// summary.
    /// </summary>
    double mMinArtifactAmplitude = (1 / 1000.0);

    /// <summary>
    /// The three flags are off by default, persisted under AnalyzeN2, AnalyzeREM and UseStage1, and
    /// each one that is set appends its text to the summary.
    /// </summary>
    bool mAnalyzeN2 = false;
    bool mAnalyzeREM = false;
    bool mUseStage1Method = false;

    /// <summary>
    /// Persisted as int under AmplitudeMinMethod, SlopeMinMethod and ArtifactMinMethod and cast
    /// back when loaded.
    /// </summary>
    AnalysisMode mMinAmplitudeMethod = AnalysisMode.Absolute;
    AnalysisMode mMinSlopeMethod = AnalysisMode.Absolute;
    AnalysisMode mMinArtifactMethod = AnalysisMode.Absolute;

    /// <summary>
    /// Three on-by-default switches persisted under TickoffIntensityMethod, TickoffComplexityMethod
    /// and TickoffRoughnessMethod.
    /// </summary>
    bool mIsIntensitySelected = true;
    bool mIsComplexitySelected = true;
    bool mIsRoughnessSelected = true;
    /// <summary>
    /// Each threshold below has a property and a key under other names. Its initializer equals the
    /// fallback used in ApplyDetectorSpecificSettings, so a key that falls back gives the same
    /// value as a new object. Keep the two in step when changing either.
    /// </summary>
    double mMinIntensity = (0.05);
    double mHighIntensity = (0.2);
    double mVeryHighIntensity = (0.4);
    double mExtremeIntensity = (0.6);
    double mMinCombinationIntensity = 1;
    double mHighCombinationIntensity = 2;
    double mMinComplexity = (0.3);
    double mMaxComplexity = (0.5);
    double mMinIntensityComplexity = 1;
    double mMinRoughness = 1;
    double mHighRoughness = 1;
    double mHighComplexityRoughness = 0.6;
    #endregion

    public LargeAnimalSleepDetectorSettings()
      : base()
      {
      }

    #region Settings Property

    internal bool UseFirstFlag
      {
      get { return this.mAnalyzeN2; }
      set { this.mAnalyzeN2 = value; }
      }


    internal bool UseSecondFlag
      {
      get { return this.mAnalyzeREM; }
      set { this.mAnalyzeREM = value; }
      }

    internal bool UseThirdFlag
      {
      get { return this.mUseStage1Method; }
      set { this.mUseStage1Method = value; }
      }

    /// <summary>
    /// RuleOneEnabled backs the intensity switch, RuleTwoEnabled the roughness switch and
    /// RuleThreeEnabled the complexity switch, although the properties are declared one, three,
    /// two.
    /// </summary>
    internal bool RuleOneEnabled
      {
      get { return this.mIsIntensitySelected; }
      set { this.mIsIntensitySelected = value; }
      }

    internal bool RuleThreeEnabled
      {
      get { return this.mIsComplexitySelected; }
      set { this.mIsComplexitySelected = value; }
      }

    internal bool RuleTwoEnabled
      {
      get { return this.mIsRoughnessSelected; }
      set { this.mIsRoughnessSelected = value; }
      }

    /// <summary>
    /// Backs mMinAmplitude; the property page passes the parsed text through unscaled.
    /// </summary>
    internal double BaseDuration
      {
      get { return this.mMinAmplitude; }
      set { this.mMinAmplitude = value; ; }
      }

    /// <summary>
    /// Backs mMinSlope; the property page stores its displayed value divided by 1000 here and
    /// multiplies by 1000 when loading.
    /// </summary>
    internal double LowFrequency 
      {
      get { return this.mMinSlope; }
      set { this.mMinSlope = value; }
      }

    /// <summary>
    /// Backs mMinRelativeSlope, with the same factor of 1000 on the property page.
    /// </summary>
    internal double HighFrequency
      {
      get { return this.mMinRelativeSlope; }
      set { this.mMinRelativeSlope = value; }
      }

    /// <summary>
    /// Backs mMinArtifactAmplitude, with the same factor of 1000 on the property page.
    /// </summary>
    internal double MidFrequency
      {
      get { return this.mMinArtifactAmplitude; }
      set { this.mMinArtifactAmplitude = value; }
      }

    /// <summary>
    /// PrimaryMode, SecondaryMode and TertiaryMode forward to the amplitude, slope and artifact
    /// mode fields in that order.
    /// </summary>
    internal AnalysisMode PrimaryMode
      {
      get { return this.mMinAmplitudeMethod; }
      set { this.mMinAmplitudeMethod = value; }
      }

    internal AnalysisMode SecondaryMode
      {
      get { return this.mMinSlopeMethod; }
      set { this.mMinSlopeMethod = value; }
      }

    internal AnalysisMode TertiaryMode
      {
      get { return this.mMinArtifactMethod; }
      set { this.mMinArtifactMethod = value; }
      }

    /// <summary>
    /// From here each property forwards to one field with an unrelated name, for example WakeWeight
    /// to mMinIntensityComplexity (key IntensComplMinLevelUV) and SwsWeight to
    /// mMinCombinationIntensity (key IntensUVCompMinIntens); check the getter before relying on a
    /// property name.
    /// </summary>
    internal double ArtifactThreshold
      {
      get { return this.mMinIntensity; }
      set { this.mMinIntensity = value; }
      }

    internal double WakeThreshold
      {
      get { return this.mHighIntensity; }
      set { this.mHighIntensity = value; }
      }

    internal double ParadoxicalThreshold
      {
      get { return this.mVeryHighIntensity; }
      set { this.mVeryHighIntensity = value; }
      }

    internal double RemThreshold
      {
      get { return this.mExtremeIntensity; }
      set { this.mExtremeIntensity = value; }
      }

    internal double LightSleepThreshold
      {
      get { return this.mMinComplexity; }
      set { this.mMinComplexity = value; }
      }

    internal double DeepSleepThreshold
      {
      get { return this.mMaxComplexity; }
      set { this.mMaxComplexity = value; }
      }

    internal double WakeWeight
      {
      get { return this.mMinIntensityComplexity; }
      set { this.mMinIntensityComplexity = value; }
      }

    internal double SwsWeight
      {
      get { return this.mMinCombinationIntensity; }
      set { this.mMinCombinationIntensity = value; }
      }

    internal double RemWeight
      {
      get { return this.mHighCombinationIntensity; }
      set { this.mHighCombinationIntensity = value; }
      }

    internal double ParadoxWeight
      {
      get { return this.mMinRoughness; }
      set { this.mMinRoughness = value; }
      }

    internal double ArtifactWeight
      {
      get { return this.mHighRoughness; }
      set { this.mHighRoughness = value; }
      }

    internal double ScoreCutoff
      {
      get { return this.mHighComplexityRoughness; }
      set { this.mHighComplexityRoughness = value; }
      }

    #endregion Settings Property

    #region Implementation
    /// <summary>
    /// Every call passes the same fallback literal as the field initializer, so a value that falls
    /// back returns to the constructor default rather than keeping what the object held before the
    /// load.
    /// </summary>
    protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
      {
      this.mMinAmplitude = settingsDescription.LoadIfExists( "MinAmplitude", 1.0 );
      this.mMinSlope = settingsDescription.LoadIfExists( "MinSlope", 0.0002 );
      this.mMinRelativeSlope = settingsDescription.LoadIfExists( "MinRelativeSlope", 0.001 );
      this.mMinArtifactAmplitude = settingsDescription.LoadIfExists( "MinArtifactAmplitude", 0.001 );
      // The stored int is cast straight back to AnalysisMode; C# does no range check on that cast.
      this.mMinAmplitudeMethod = (AnalysisMode)settingsDescription.LoadIfExists( "AmplitudeMinMethod", (int)AnalysisMode.Absolute );
      this.mMinSlopeMethod = (AnalysisMode)settingsDescription.LoadIfExists( "SlopeMinMethod", (int)AnalysisMode.Absolute );
      this.mMinArtifactMethod = (AnalysisMode)settingsDescription.LoadIfExists( "ArtifactMinMethod", (int)AnalysisMode.Absolute );
      this.mAnalyzeN2 = settingsDescription.LoadIfExists( "AnalyzeN2", false );
      this.mAnalyzeREM = settingsDescription.LoadIfExists( "AnalyzeREM", false );
      this.mUseStage1Method = settingsDescription.LoadIfExists( "UseStage1", false );

      this.mIsIntensitySelected = settingsDescription.LoadIfExists( "TickoffIntensityMethod", true );
      this.mIsRoughnessSelected = settingsDescription.LoadIfExists( "TickoffRoughnessMethod", true );
      this.mIsComplexitySelected = settingsDescription.LoadIfExists( "TickoffComplexityMethod", true );
      this.mMinIntensity = settingsDescription.LoadIfExists( "IntensityMinimum", 0.05 );
      this.mHighIntensity = settingsDescription.LoadIfExists( "IntensityHighHitUV", 0.2 );
      this.mVeryHighIntensity = settingsDescription.LoadIfExists( "IntensityVeryHighHitUV", 0.4 );
      this.mExtremeIntensity = settingsDescription.LoadIfExists( "IntensityExtremeHitUV", 0.6 );
      this.mMinComplexity = settingsDescription.LoadIfExists( "ComplexityMinHitUV", 0.3 );
      this.mMaxComplexity = settingsDescription.LoadIfExists( "ComplexityMaxHitUV", 0.5 );
      this.mMinIntensityComplexity = settingsDescription.LoadIfExists( "IntensComplMinLevelUV", 1.0 );
      this.mMinCombinationIntensity = settingsDescription.LoadIfExists( "IntensUVCompMinIntens", 1.0 );
      this.mHighCombinationIntensity = settingsDescription.LoadIfExists( "IntensUVComplHighIntens", 2.0 );
      this.mMinRoughness = settingsDescription.LoadIfExists( "RoughnessMinHitUV", 1.0 );
      this.mHighRoughness = settingsDescription.LoadIfExists( "RoughnessHighHitUV", 1.0 );
      this.mHighComplexityRoughness = settingsDescription.LoadIfExists( "RoughnessUVComplexHighHitUV", 0.6 );
      }

    /// <summary>
    /// Writes exactly the keys that ApplyDetectorSpecificSettings reads, one per field, so each
    /// saved value has a matching read. A new key has to be added in both methods.
    /// </summary>
    protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
      {
      settingsDescription.Add("MinAmplitude", this.mMinAmplitude);
      settingsDescription.Add("MinSlope", this.mMinSlope);
      settingsDescription.Add("MinRelativeSlope", this.mMinRelativeSlope);
      settingsDescription.Add("MinArtifactAmplitude", this.mMinArtifactAmplitude);
      settingsDescription.Add("AmplitudeMinMethod", (int)this.mMinAmplitudeMethod);
      settingsDescription.Add("SlopeMinMethod", (int)this.mMinSlopeMethod);
      settingsDescription.Add("ArtifactMinMethod", (int)this.mMinArtifactMethod);
      settingsDescription.Add("AnalyzeN2", this.mAnalyzeN2);
      settingsDescription.Add("AnalyzeREM", this.mAnalyzeREM);
      settingsDescription.Add("UseStage1", this.mUseStage1Method);

      settingsDescription.Add("TickoffIntensityMethod", this.mIsIntensitySelected);
      settingsDescription.Add("TickoffRoughnessMethod", this.mIsRoughnessSelected);
      settingsDescription.Add("TickoffComplexityMethod", this.mIsComplexitySelected);
      settingsDescription.Add("IntensityMinimum", this.mMinIntensity);
      settingsDescription.Add("IntensityHighHitUV", this.mHighIntensity);
      settingsDescription.Add("IntensityVeryHighHitUV", this.mVeryHighIntensity);
      settingsDescription.Add("IntensityExtremeHitUV", this.mExtremeIntensity);
      settingsDescription.Add("ComplexityMinHitUV", this.mMinComplexity);
      settingsDescription.Add("ComplexityMaxHitUV", this.mMaxComplexity);
      settingsDescription.Add("IntensComplMinLevelUV", this.mMinIntensityComplexity);
      settingsDescription.Add("IntensUVCompMinIntens", this.mMinCombinationIntensity);
      settingsDescription.Add("IntensUVComplHighIntens", this.mHighCombinationIntensity);
      settingsDescription.Add("RoughnessMinHitUV", this.mMinRoughness);
      settingsDescription.Add("RoughnessHighHitUV", this.mHighRoughness);
      settingsDescription.Add("RoughnessUVComplexHighHitUV", this.mHighComplexityRoughness);
      }

    /// <summary>
    /// Prints the three thresholds in millionths, rounded to whole numbers and right-aligned in
    /// four characters, then the set flags. With the defaults, 0.0002 gives " 200" and 0.001 gives
    /// "1000", so the text is "Slope:  200 1000 1000 " with no flags. A value of 0.01 or more
    /// prints five digits and widens its column.
    /// </summary>
    protected override string GetSettingsSummary()
      {
      StringBuilder description = new StringBuilder();

      description.Append( String.Format( "Slope: {0,4:f0} {1,4:f0} {2,4:f0} ", this.mMinSlope * 1000000, this.mMinArtifactAmplitude * 1000000, this.mMinRelativeSlope * 1000000 ) );
      // Each set flag adds a space and its text, after the trailing space left by the format
      // string.
      if ( this.mAnalyzeN2 )
        {
        description.Append( ' ' );
        description.Append( "Annotate N2" );
        }
      if ( this.mAnalyzeREM )
        {
        description.Append( ' ' );
        description.Append( "Annotate REM" );
        }
      if ( this.mUseStage1Method )
        {
        description.Append( ' ' );
        description.Append( "Use Stage 1" );
        }
      return description.ToString();
      }

    /// <summary>
    /// Registers ten marker types, each with a 10 second TimeSpan and the same two flags. N1 and N2
    /// reuse the SWS1 and SWS2 names and colors, and Paradoxical and REM are both red.
    /// </summary>
    protected override void CreateMarkerDescriptions()
      {
      AddMarkerDescription( FullTypes.Sleep.ActiveWake, "Active Wake", System.Drawing.Color.Orange, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.Wake, "Wake", System.Drawing.Color.Yellow, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.Paradoxical, "Paradoxical", System.Drawing.Color.Red, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.Artifact, "Artifact", System.Drawing.Color.Gray, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.SWS1, "SWS1", System.Drawing.Color.DarkGreen, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.SWS2, "SWS2", System.Drawing.Color.Blue, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.REM, "REM", System.Drawing.Color.Red, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.N1, "SWS1", System.Drawing.Color.DarkGreen, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.N2, "SWS2", System.Drawing.Color.Blue, TimeSpan.FromSeconds( 10 ), false, true );
      AddMarkerDescription( FullTypes.Sleep.N3, "N3", System.Drawing.Color.Purple, TimeSpan.FromSeconds( 10 ), false, true );
      }
    /// <summary>
    /// Declares four inputs. The three EMG channels pass 60 as a second argument and only the first
    /// passes true. SomeAccel uses the overload without that argument.
    /// </summary>
    protected override void CreateInputSources()
      {
      AddInputSource( KnownInputs.Describe( "SomeEMGChannel1", true ), 60 );
      AddInputSource( KnownInputs.Describe( "SomeEMGChannel2", false ), 60 );
      AddInputSource( KnownInputs.Describe( "SomeEMGChannel3", false ), 60 );
      AddInputSource( KnownInputs.Describe( "SomeAccel", false ) );
      }

    #endregion Implementation
    }
  }
