using System;
using Lorvitor.ComponentModel;

namespace BraneRix.RodentDetectors
{
  public class RodentSleepScoringSettings : AppDetectorSettings
  {
    /// <summary>
    /// ScoreOnlyWake reads and writes this field. It is stored under its own key in Load and Save.
    /// </summary>
    private bool dischargeSWS;
    private bool discrimSWS;
    private int favorSWS;
    /// <summary>
    /// Each field initializer here must equal the default passed to LoadIfExists and SaveIfDirty
    /// for the same field. Otherwise a fresh instance and a loaded instance start from different
    /// values.
    /// </summary>
    private double swsRatio = 0.4;
    private double thetaRatio = 3;
    /// <summary>
    /// 0.020000 / 1000 is 2e-5. GetSettingsSummary multiplies it by 1000000, so the summary shows
    /// 20.
    /// </summary>
    private double emgLevel = 0.020000 / 1000;
    private double deltaLow = 0.5;
    private double deltaHigh = 4;
    private double thetaLow = 6;
    private double thetaHigh = 9;
    /// <summary>
    /// 1.000000 / 1000 is 0.001. The summary multiplies it by 1000, so it shows 1.
    /// </summary>
    private double eegArtifactThreshold = 1.000000 / 1000;
    private double emgArtifactThreshold = 1.000000 / 1000;
    /// <summary>
    /// 100000.0 / 1000000 is 0.1, the same literal default that Load and Save use for this field.
    /// </summary>
    private double activityThreshold = 100000.0 / 1000000;
    private bool doEEGArtifact = true;
    private bool doEMGArtifact = true;

    public RodentSleepScoringSettings()
    {
    }

    public double SWSRatio
    {
      get
      {
        return this.swsRatio;
      }
      set
      {
        this.swsRatio = value;
      }
    }

    public double ThetaRatio
    {
      get
      {
        return this.thetaRatio;
      }
      set
      {
        this.thetaRatio = value;
      }
    }

    public double EMGLevel
    {
      get
      {
        return this.emgLevel;
      }
      set
      {
        this.emgLevel = value;
      }
    }

    public double DeltaLow
    {
      get
      {
        return this.deltaLow;
      }
      set
      {
        this.deltaLow = value;
      }
    }

    public double DeltaHigh
    {
      get
      {
        return this.deltaHigh;
      }
      set
      {
        this.deltaHigh = value;
      }
    }

    public double ThetaLow
    {
      get
      {
        return this.thetaLow;
      }
      set
      {
        this.thetaLow = value;
      }
    }

    public double ThetaHigh
    {
      get
      {
        return this.thetaHigh;
      }
      set
      {
        this.thetaHigh = value;
      }
    }

    /// <summary>
    /// This property is backed by dischargeSWS, not discrimSWS. DiscriminateSWS is the one backed
    /// by discrimSWS.
    /// </summary>
    public bool ScoreOnlyWake
    {
      get
      {
        return this.dischargeSWS;
      }
      set
      {
        this.dischargeSWS = value;
      }
    }

    public double EEGArtifactThreshold
    {
      get
      {
        return this.eegArtifactThreshold;
      }
      set
      {
        this.eegArtifactThreshold = value;
      }
    }

    public double EMGArtifactThreshold
    {
      get
      {
        return this.emgArtifactThreshold;
      }
      set
      {
        this.emgArtifactThreshold = value;
      }
    }

    public bool DetectEEGArtifact
    {
      get
      {
        return this.doEEGArtifact;
      }
      set
      {
        this.doEEGArtifact = value;
      }
    }

    public bool DetectEMGArtifact
    {
      get
      {
        return this.doEMGArtifact;
      }
      set
      {
        this.doEMGArtifact = value;
      }
    }

    public double ActivityThreshold
    {
      get
      {
        return this.activityThreshold;
      }
      set
      {
        this.activityThreshold = value;
      }
    }

    public bool DiscriminateSWS
    {
      get
      {
        return this.discrimSWS;
      }
      set
      {
        this.discrimSWS = value;
      }
    }

    public int FavorSWS
    {
      get
      {
        return this.favorSWS;
      }
      set
      {
        this.favorSWS = value;
      }
    }

    /// <summary>
    /// The first format string takes eight arguments in a fixed order. If the array order changes,
    /// the resolved format string must change with it. Optional parts are appended after it, each
    /// preceded by one space, and the result ends with a line break.
    /// </summary>
    protected override string GetSettingsSummary()
    {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
      System.Text.StringBuilder stringBuilder1 = stringBuilder;
      string format = StringResolver.GetString(587983649);
      // EMGLevel is scaled by 1000000, while ActivityThreshold goes in unscaled.
      object[] objArray = new object[] { this.DeltaLow, this.DeltaHigh, this.ThetaLow, this.ThetaHigh, this.SWSRatio, this.ThetaRatio, this.EMGLevel * 1000000, this.ActivityThreshold };
      stringBuilder1.Append(string.Format(format, objArray));
      if (this.DetectEEGArtifact)
      {
        stringBuilder.Append(' ');
        // The artifact thresholds are scaled by 1000, a different factor from EMGLevel.
        stringBuilder.Append(string.Format(StringResolver.GetString(587983873), this.EEGArtifactThreshold * 1000));
      }
      if (this.DetectEMGArtifact)
      {
        stringBuilder.Append(' ');
        stringBuilder.Append(string.Format(StringResolver.GetString(587983961), this.EMGArtifactThreshold * 1000));
      }
      if (this.ScoreOnlyWake)
      {
        stringBuilder.Append(' ');
        stringBuilder.Append(StringResolver.GetString(587984273));
      }
      if (this.DiscriminateSWS)
      {
        stringBuilder.Append(' ');
        stringBuilder.Append(StringResolver.GetString(587984350));
      }
      stringBuilder.AppendLine();
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Every key read here must match the key written in Save for the same field. The fallback
    /// values must match the field initializers.
    /// </summary>
    protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
      // The literal 3 converts to double, so it takes the same overload as the other ratio fields.
      this.swsRatio = settingsDescription.LoadIfExists(StringResolver.GetString(587984135), 0.4);
      this.thetaRatio = settingsDescription.LoadIfExists(StringResolver.GetString(587984152), 3);
      this.emgLevel = settingsDescription.LoadIfExists(StringResolver.GetString(587984167), 0.020000 / 1000);
      this.deltaLow = settingsDescription.LoadIfExists(StringResolver.GetString(587984184), 0.5);
      this.deltaHigh = settingsDescription.LoadIfExists(StringResolver.GetString(587984201), 4);
      this.thetaLow = settingsDescription.LoadIfExists(StringResolver.GetString(587984217), 6);
      this.thetaHigh = settingsDescription.LoadIfExists(StringResolver.GetString(587984234), 9);
      this.eegArtifactThreshold = settingsDescription.LoadIfExists(StringResolver.GetString(587980712), 1.000000 / 1000);
      this.emgArtifactThreshold = settingsDescription.LoadIfExists(StringResolver.GetString(587980749), 1.000000 / 1000);
      this.dischargeSWS = settingsDescription.LoadIfExists(StringResolver.GetString(587980115), false);
      this.doEEGArtifact = settingsDescription.LoadIfExists(StringResolver.GetString(587984250), true);
      this.doEMGArtifact = settingsDescription.LoadIfExists(StringResolver.GetString(587984514), true);
      // The default 0.1 equals the initializer 100000.0 / 1000000, written in a different form.
      this.activityThreshold = settingsDescription.LoadIfExists(StringResolver.GetString(587984554), 0.1);
      this.discrimSWS = settingsDescription.LoadIfExists(StringResolver.GetString(587980159), false);
      this.favorSWS = (int)settingsDescription.LoadIfExists(StringResolver.GetString(587984562), 0);
    }

    /// <summary>
    /// SaveIfDirty gets each field's default as well as its value. Keep each default identical to
    /// the one in Load, or a round trip can change what is stored.
    /// </summary>
    protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
      settingsDescription.Add(StringResolver.GetString(587984135), this.swsRatio);
      settingsDescription.Add(StringResolver.GetString(587984152), this.thetaRatio);
      settingsDescription.Add(StringResolver.GetString(587984167), this.emgLevel);
      settingsDescription.Add(StringResolver.GetString(587984184), this.deltaLow);
      settingsDescription.Add(StringResolver.GetString(587984201), this.deltaHigh);
      settingsDescription.Add(StringResolver.GetString(587984217), this.thetaLow);
      settingsDescription.Add(StringResolver.GetString(587984234), this.thetaHigh);
      settingsDescription.Add(StringResolver.GetString(587980712), this.eegArtifactThreshold);
      settingsDescription.Add(StringResolver.GetString(587980749), this.emgArtifactThreshold);
      settingsDescription.Add(StringResolver.GetString(587980115), this.dischargeSWS);
      settingsDescription.Add(StringResolver.GetString(587984250), this.doEEGArtifact);
      settingsDescription.Add(StringResolver.GetString(587984514), this.doEMGArtifact);
      settingsDescription.Add(StringResolver.GetString(587984554), this.activityThreshold);
      settingsDescription.Add(StringResolver.GetString(587980159), this.discrimSWS);
      settingsDescription.Add(StringResolver.GetString(587984562), this.favorSWS);
    }

    protected override void CreateMarkerDescriptions()
    {
      // Every sleep marker uses the same 10-second span and the same two flags. Only the type,
      // name and colour differ.
      base.AddMarkerDescription(FullTypes.Sleep.ActiveWake, StringResolver.GetString(587976794), System.Drawing.Color.Orange, TimeSpan.FromSeconds(10), false, true);
      base.AddMarkerDescription(FullTypes.Sleep.Wake, StringResolver.GetString(587976786), System.Drawing.Color.Yellow, TimeSpan.FromSeconds(10), false, true);
      base.AddMarkerDescription(FullTypes.Sleep.Paradoxical, StringResolver.GetString(587976810), System.Drawing.Color.Red, TimeSpan.FromSeconds(10), false, true);
      base.AddMarkerDescription(FullTypes.Sleep.SWS, StringResolver.GetString(587976802), System.Drawing.Color.Green, TimeSpan.FromSeconds(10), false, true);
      base.AddMarkerDescription(FullTypes.Sleep.MT, StringResolver.GetString(587976826), System.Drawing.Color.Black, TimeSpan.FromSeconds(10), false, true);
      base.AddMarkerDescription(FullTypes.Sleep.Artifact, StringResolver.GetString(587976818), System.Drawing.Color.Gray, TimeSpan.FromSeconds(10), false, true);
      base.AddMarkerDescription(FullTypes.Sleep.SWS1, StringResolver.GetString(587977098), System.Drawing.Color.DarkGreen, TimeSpan.FromSeconds(10), false, true);
      base.AddMarkerDescription(FullTypes.Sleep.SWS2, StringResolver.GetString(587977090), System.Drawing.Color.Blue, TimeSpan.FromSeconds(10), false, true);
    }

    protected override void CreateInputSources()
    {
      // Only the first input is described with true. The first three inputs pass 60, and the
      // fourth uses the overload without it.
      // The keys are the program's names for the four rodent inputs (028's Inputs, which 086's KnownInputs registers; the
      // part named them by hidden strings): the cortical EEG, the theta EEG (the theta detector's), the EMG, the activity.
      base.AddInputSource(KnownInputs.Describe(BraneRix.ComponentModel.Inputs.Cortical, true), 60);
      base.AddInputSource(KnownInputs.Describe(BraneRix.ComponentModel.Inputs.Theta, false), 60);
      base.AddInputSource(KnownInputs.Describe(BraneRix.ComponentModel.Inputs.EMG, false), 60);
      base.AddInputSource(KnownInputs.Describe(BraneRix.ComponentModel.Inputs.Activity, false));
    }
  }
}
