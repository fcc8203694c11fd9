using System;
using System.Reflection;
using System.IO;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGDetectors;

/// <summary>
/// Performs sleep scoring over the available epochs.
/// </summary>
sealed class SleepScoringPhase : AnalysisPhase
{
    // Stages the epochs into the store; the marker phase scores them.
    public override Expression ScoredMarkers { get { return null; } }
    private readonly SleepScoringDetectorSettings m_settings = null;
    private EpochStore m_epochScores = null;
    private double m_progress = 0;
    private double m_progressIncrement = 1.0;
    private int m_position = 0;
    private DateTime m_detectorStart = DateTime.MinValue;
    private SleepScoringABModel m_svmModel;

    /// <summary>
    /// Implementation of the sleep scoring algorithm.
    /// </summary>
    /// <param name="settings">The calc settings.</param>
    /// <param name="epochScores">The epoch store.</param>
    public SleepScoringPhase(SleepScoringDetectorSettings settings, EpochStore epochScores)
    {
        m_settings = settings;
        m_epochScores = epochScores;
    }

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Initialize()
    {
        if (null == m_settings)
            return false;

        Assembly selfAssembly = Assembly.GetExecutingAssembly();
        Stream resourceStream = selfAssembly.GetManifestResourceStream(StringResolver.DecryptString(-1696388604));
        if (resourceStream == null)
        {
            LogWarning(StringResolver.DecryptString(-1696388560));
            return false;
        }

        // Deserialize model
        m_svmModel = new SleepScoringABModel(resourceStream);
        
        // Set the progress increment
        m_progressIncrement = 1.0 / (double)m_epochScores.EpochCount();
        
        return true;
    }

    public override PhaseDuration Duration
    {
        get { return PhaseDuration.Variable; }
    }


    /// <summary>
    /// Performs sleep stage detection.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Process()
    {
        if (m_position >= m_epochScores.EpochCount())
        {
            m_progress = 1;
            return false;
        }

        Tuple<int, double[]> data = m_epochScores.GetEpoch(m_position);
        Tuple<string, double> retTuple = m_svmModel.predict(data.Item2);

        // Each epoch stores its predicted stage label and the value the model returns with it.
        m_epochScores.AddStage(data.Item1, retTuple);
        
        m_position++;

        m_progress += m_progressIncrement;
        if (m_position >= m_epochScores.EpochCount())
        {
            // Set to exactly 1 so that IsDone holds even if the summed increments round below 1.
            m_progress = 1;
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Finalizing the instance.
    /// </summary>
    public override void Finalizing()
    {
    }

    /// <summary>
    /// Gets the progress of the phase.
    /// </summary>
    public override double Progress
    {
        get { return m_progress; }
    }

    /// <summary>
    /// Gets a value indicating whether this phase is complete.
    /// </summary>
    public override bool IsDone
    {
        get { return m_progress >= 1.0; }
    }
}
