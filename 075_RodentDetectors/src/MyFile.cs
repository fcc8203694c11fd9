using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.SignalProcessing;
using BraneRix.DetectorLibrary;
using Lorvitor.ComponentModel;
using BraneRix.RodentDetectors;
using BraneRix.UI.Forms;

internal abstract class ScoreCalculatorBase
{
    private string key;
    protected double[] values;
    private bool flagged;

    public ScoreCalculatorBase(string key)
    {
        this.key = key;
    }

    public double[] GetValues()
    {
        return values;
    }

    public bool IsFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool value)
    {
        flagged = value;
    }

    public bool TryEvaluate(System.Collections.Generic.Dictionary<string, double[]> data)
    {
        values = null;
        if (data.ContainsKey(key))
        {
            Evaluate(data[key]);
            return true;
        }
        return false;
    }

    public abstract void Evaluate();

    public abstract void Evaluate(double[] data);

    internal static void ComputeStatistics(double[] data, double threshold, out double zeroFraction, out double exceedFraction, out bool hasNaN)
    {
        zeroFraction = 0;
        exceedFraction = 0;
        hasNaN = false;
        if (data != null && data.Length > 0)
        {
            for (int index = 0; index < data.Length; index++)
            {
                double value = data[index];
                if (double.IsNaN(value))
                {
                    hasNaN = true;
                }
                if (value == 0)
                {
                    zeroFraction++;
                }
                if (System.Math.Abs(value) > threshold)
                {
                    exceedFraction++;
                }
            }
            zeroFraction = zeroFraction/data.Length;
            exceedFraction = exceedFraction/data.Length;
        }
    }
}

[System.Diagnostics.DebuggerNonUserCode]
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ImageResources
{
    private static System.Resources.ResourceManager resourceManager;

    private static System.Globalization.CultureInfo culture;

    internal ImageResources()
    {
    }

    internal static System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals((object)resourceManager, (object)null))
            {
                System.Resources.ResourceManager manager = new System.Resources.ResourceManager(StringResolver.GetString(587975554), typeof (ImageResources).Assembly);
                resourceManager = manager;
            }
            return resourceManager;
        }
    }

    internal static System.Globalization.CultureInfo Culture
    {
        get { return culture; }
        set { culture = value; }
    }

    internal static System.Drawing.Bitmap GetFirstBitmap()
    {
        object obj = ResourceManager.GetObject(StringResolver.GetString(587975575), culture);
        return (System.Drawing.Bitmap) obj;
    }

    internal static System.Drawing.Bitmap GetSecondBitmap()
    {
        object obj = ResourceManager.GetObject(StringResolver.GetString(587975586), culture);
        return (System.Drawing.Bitmap) obj;
    }
}

internal sealed class SleepScorer : AnalysisPhase
{
    private double progress = 0;
    private bool isDone = false;
    private SleepDetectorSettings settings;
    private EpochLog epochLog;
    private RodentScoring2RulesEngine rulesEngine;
    private int epochsPerScore;
    private int epochOffset;
    private double swsThreshold = 0.5;

    public SleepScorer(SleepDetectorSettings settings, EpochLog epochLog)
    {
        this.settings = settings;
        this.epochLog = epochLog;
        if (this.settings.ShowMovementNote)
        {
            swsThreshold = System.Math.Min(this.settings.MtFraction, this.settings.ArtifactFraction);
            return;
        }
        swsThreshold = this.settings.ParadoxicalFraction;
    }

    public override PhaseDuration Duration
    {
        get { return default(PhaseDuration); }
    }

    // Scores the epochs' stages.
    public override Expression ScoredMarkers
    {
        get
        {
            return FullTypes.Sleep.Wake | FullTypes.Sleep.ActiveWake | FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1
                | FullTypes.Sleep.SWS2 | FullTypes.Sleep.Paradoxical | FullTypes.Sleep.Artifact;
        }
    }

    public override bool Initialize()
    {
        System.TimeSpan epochDuration = settings.EpochDuration;
        epochsPerScore = (int) (epochDuration.TotalSeconds/epochLog.GetEpochDuration().TotalSeconds);
        epochOffset = epochLog.GetStartTime().Second%(int) epochDuration.TotalSeconds;
        rulesEngine = new RodentScoring2RulesEngine();
        rulesEngine.AddRule(new RodentScoring2RuleArtifactsToWake());
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Wake, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.Wake
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.Wake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.ActiveWake, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.ActiveWake
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.ActiveWake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.SWS
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.SWS));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS1, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.SWS1
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.SWS1));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS1, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.SWS2
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.SWS1));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS1, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.SWS2
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.SWS2));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS2, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.SWS2
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.SWS2));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Paradoxical, FullTypes.Sleep.Artifact,
                                                    FullTypes.Sleep.Paradoxical
                                                }, FullTypes.Sleep.Artifact, FullTypes.Sleep.Paradoxical));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.ActiveWake, FullTypes.Sleep.SWS,
                                                    FullTypes.Sleep.ActiveWake
                                                }, FullTypes.Sleep.SWS, FullTypes.Sleep.ActiveWake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.ActiveWake, FullTypes.Sleep.SWS1,
                                                    FullTypes.Sleep.ActiveWake
                                                }, FullTypes.Sleep.SWS1, FullTypes.Sleep.ActiveWake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.ActiveWake, FullTypes.Sleep.SWS2,
                                                    FullTypes.Sleep.ActiveWake
                                                }, FullTypes.Sleep.SWS2, FullTypes.Sleep.ActiveWake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Wake, FullTypes.Sleep.SWS,
                                                    FullTypes.Sleep.Wake
                                                }, FullTypes.Sleep.SWS, FullTypes.Sleep.Wake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Wake, FullTypes.Sleep.SWS1,
                                                    FullTypes.Sleep.Wake
                                                }, FullTypes.Sleep.SWS1, FullTypes.Sleep.Wake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Wake, FullTypes.Sleep.SWS2,
                                                    FullTypes.Sleep.Wake
                                                }, FullTypes.Sleep.SWS2, FullTypes.Sleep.Wake));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS,
                                                    FullTypes.Sleep.Paradoxical
                                                }, FullTypes.Sleep.SWS, FullTypes.Sleep.Paradoxical));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS1,
                                                    FullTypes.Sleep.Paradoxical
                                                }, FullTypes.Sleep.SWS1, FullTypes.Sleep.Paradoxical));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS2,
                                                    FullTypes.Sleep.Paradoxical
                                                }, FullTypes.Sleep.SWS2, FullTypes.Sleep.Paradoxical));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS, FullTypes.Sleep.Paradoxical,
                                                    FullTypes.Sleep.SWS
                                                }, FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS1, FullTypes.Sleep.Paradoxical,
                                                    FullTypes.Sleep.SWS2
                                                }, FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS1));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS1, FullTypes.Sleep.Paradoxical,
                                                    FullTypes.Sleep.SWS1
                                                }, FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS1));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS2, FullTypes.Sleep.Paradoxical,
                                                    FullTypes.Sleep.SWS2
                                                }, FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS2));
        rulesEngine.AddRule(new RodentScoring2RulePattern(new[]
                                                {
                                                    FullTypes.Sleep.SWS2, FullTypes.Sleep.Paradoxical,
                                                    FullTypes.Sleep.SWS1
                                                }, FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS2));
        return true;
    }

    public override bool Process()
    {
        double[] counts = new double[5];
        System.DateTime epochStart = System.DateTime.MinValue;
        System.Collections.Generic.List<Marker> markers = new System.Collections.Generic.List<Marker>(epochLog.GetExpectedEpochCount());
        int index;
        System.DateTime time;
        int position;
        MarkerType type;
        Marker marker;
        EpochLog.EpochFeatures features;
        for (index = 0; index < epochLog.GetExpectedEpochCount(); index++)
        {
            time = epochLog.GetEpochTime(index);
            position = index + epochOffset;
            if (position%epochsPerScore == 0)
            {
                if (epochStart != System.DateTime.MinValue)
                {
                    type = ClassifyEpoch(counts);
                    marker = new Marker(new Period(epochStart, epochStart + settings.EpochDuration), type);
                    markers.Add(marker);
                }
                counts = new double[5];
                epochStart = time;
            }
            features = epochLog.GetEpoch(index);
            if (features == null)
            {
                counts[4]++;
            }
            else
            {
                counts[features.yb()]++;
            }
        }
        if (epochStart != System.DateTime.MinValue)
        {
            type = ClassifyEpoch(counts);
            marker = new Marker(new Period(epochStart, epochStart + settings.EpochDuration), type);
            markers.Add(marker);
        }
        rulesEngine.ProcessMarkers(markers);
        Marker scored;
        foreach (Marker source in markers)
        {
            scored = source;
            if (settings.ShowArtifactNote && source.Key.Type.CompareTo(FullTypes.Sleep.ActiveWake) == 0)
            {
                scored = new Marker(source.Period, FullTypes.Sleep.Wake);
            }
            ScoreMarker(scored);
        }
        isDone = true;
        return true;
    }

    private MarkerType ClassifyEpoch(double[] counts)
    {
        double total = Maths.Sum((DoubleVector) counts);
        counts = (double[]) ((DoubleVector) counts/total);
        int stage = 0;
        if (counts[4] > 0.3)
        {
            stage = 4;
        }
        else
        {
            if (counts[0] + counts[1] > settings.ActiveWakeFraction)
            {
                if (counts[1] > settings.WakeFraction)
                {
                    stage = 1;
                }
                else
                {
                    stage = 0;
                }
            }
            else if (counts[3] > settings.SwsFraction)
            {
                stage = 3;
            }
            else if (counts[2] > swsThreshold)
            {
                stage = 2;
            }
            else
            {
                Maths.Max((DoubleVector) counts, out stage);
            }
        }
        if (stage == 2 && settings.ShowMovementNote)
        {
            stage = ((counts[2] > settings.ArtifactFraction) == true ? 6 : 5);
        }
        return ToMarkerType(stage);
    }

    private MarkerType ToMarkerType(int stage)
    {
        int value = stage;
        switch (value)
        {
            case 0:
                {
                    return FullTypes.Sleep.Wake;
                }
            case 1:
                {
                    return FullTypes.Sleep.ActiveWake;
                }
            case 2:
                {
                    return FullTypes.Sleep.SWS;
                }
            case 3:
                {
                    return FullTypes.Sleep.Paradoxical;
                }
            case 4:
                {
                    return FullTypes.Sleep.Artifact;
                }
            case 5:
                {
                    return FullTypes.Sleep.SWS1;
                }
            case 6:
                {
                    return FullTypes.Sleep.SWS2;
                }
            default:
                {
                    return FullTypes.Sleep.Wake;
                }
        }
    }

    public override void Finalizing()
    {
    }

    public override double Progress
    {
        get { return progress; }
    }

    public override bool IsDone
    {
        get { return isDone; }
    }
}

internal sealed class ThresholdScoreCalculator : ScoreCalculatorBase
{
    private double maxValue = 0;
    private double threshold = 0.1;
    private DoubleVector scores = new DoubleVector(4, 0);

    public ThresholdScoreCalculator(double threshold)
        : base(StringResolver.GetString(587974795))
    {
        this.threshold = threshold;
    }

    public override void Evaluate()
    {
    }

    public override void Evaluate(double[] data)
    {
        if (data != null && data.Length > 0)
        {
            maxValue = Maths.Max((DoubleVector) data);
        }
        values = (double[]) scores;
        if (maxValue > threshold)
        {
            values[1] = 10;
            return;
        }
        values[1] = 0;
    }
}

[System.Diagnostics.DebuggerNonUserCode]
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class TextResources
{
    private static System.Resources.ResourceManager resourceManager;

    private static System.Globalization.CultureInfo culture;

    internal TextResources()
    {
    }

    internal static System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceManager, null))
            {
                resourceManager =
                    new System.Resources.ResourceManager(
                        StringResolver.GetString(587975627), typeof (TextResources).Assembly);
            }
            return resourceManager;
        }
    }

    internal static System.Globalization.CultureInfo Culture
    {
        get { return culture; }
        set { culture = value; }
    }

    internal static string LocalizedText01
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975616), culture); }
    }

    internal static string LocalizedText02
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975654), culture); }
    }

    internal static string LocalizedText03
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975435), culture); }
    }

    internal static string LocalizedText04
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975449), culture); }
    }

    internal static string LocalizedText05
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975482), culture); }
    }

    internal static System.Drawing.Bitmap GetBitmap()
    {
        object obj = ResourceManager.GetObject(StringResolver.GetString(587975494), culture);
        return (System.Drawing.Bitmap) obj;
    }

    internal static string LocalizedText06
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975509), culture); }
    }

    internal static string LocalizedText07
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975550), culture); }
    }

    internal static string LocalizedText08
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975814), culture); }
    }

    internal static string LocalizedText09
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975826), culture); }
    }

    internal static string LocalizedText10
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975870), culture); }
    }

    internal static string LocalizedText11
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975897), culture); }
    }

    internal static string LocalizedText12
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975923), culture); }
    }

    internal static string LocalizedText13
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975727), culture); }
    }

    internal static string LocalizedText14
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975754), culture); }
    }

    internal static string LocalizedText15
    {
        get { return ResourceManager.GetString(StringResolver.GetString(587975763), culture); }
    }
}
