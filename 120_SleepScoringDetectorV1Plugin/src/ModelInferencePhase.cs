/*
 * Loads the embedded sleep scoring model and, for one stored feature vector per Process call,
 * records the model's labelled prediction in the shared store under that vector's epoch index.
 * Initialize reads the feature count, so the store must already hold the extraction phase's
 * features when it runs.
 */
using System;
using System.IO;
using System.Reflection;
using Lorvitor.ComponentModel;
using Lorvitor.SleepScoringDetectorV1Plugin;

internal sealed class ModelInferencePhase : AnalysisPhase
{
    readonly SleepScoringDetectorSettings settings;
    StageStore stageStore;
    double progress;
    SleepScoringModel model;
    int featureIndex;
    double progressStep = 1d;

    public ModelInferencePhase(SleepScoringDetectorSettings settings, StageStore stageStore)
    {
        this.settings = settings;
        this.stageStore = stageStore;
    }

    public override bool Initialize()
    {
        if (settings == null)
            return false;

        // The model constructor takes a file path, so the embedded resource is copied to a
        // temporary file that is deleted once loaded; a failed delete is ignored, while a missing
        // resource throws out of Initialize after that cleanup.
        string modelFile = Path.GetTempFileName();
        try
        {
            using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("SleepScoringDetectorV1Plugin.Resources.SleepScoringModel"))
            {
                if (resource == null)
                    throw new Exception("Sleep scoring model resource not found");

                using (FileStream file = new FileStream(modelFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    resource.CopyTo(file);
                    file.Close();
                }
            }

            model = new SleepScoringModel(modelFile);
        }
        finally
        {
            try
            {
                File.Delete(modelFile);
            }
            catch
            {
            }
        }

        // The 1d makes this a floating-point division of the integer count, e.g. 4 features give a
        // step of 0.25.
        progressStep = 1d / stageStore.FeatureCount();
        return true;
    }

    public override PhaseDuration Duration
    {
        get
        {
            return PhaseDuration.Short;
        }
    }

    public override Expression ScoredMarkers
    {
        get
        {
            return null;
        }
    }

    public override bool Process()
    {
        // featureIndex walks the store by position, while Item1 is the reader index, so
        // predictions are keyed by epoch rather than by position.
        Tuple<int, double[]> features = stageStore.GetFeature(featureIndex);
        Tuple<string, double> prediction = model.GetPrediction(features.Item2);
        stageStore.AddPrediction(features.Item1, prediction);

        featureIndex++;
        progress += progressStep;

        // Progress is set to exactly 1 at the last vector because summed steps can fall short,
        // e.g. ten steps of 0.1 add up to 0.9999999999999999, which would leave IsDone false.
        if (featureIndex >= stageStore.FeatureCount())
        {
            progress = 1d;
            return false;
        }

        return true;
    }

    public override void Finalizing()
    {
    }

    public override double Progress
    {
        get
        {
            return progress;
        }
    }

    public override bool IsDone
    {
        get
        {
            return progress >= 1d;
        }
    }
}
