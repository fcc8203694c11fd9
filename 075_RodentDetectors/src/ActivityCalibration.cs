/*
 * Reduces a raw signal to a four-value score: the absolute samples are sorted, and the mean of the
 * band between the 70% and 90% positions is fed to a two-entry fuzzy decision set whose two
 * memberships fill values. Evaluate() fills that set from the configured level, so it has to run
 * before a signal is scored. With the gate on, a line-fit check can flag the signal and skip
 * scoring.
 */
using System;

using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Statistics;
using BraneRix.ComponentModel;

sealed class ActivityCalibration : ScoreCalculatorBase
{
    double m_MaxSeconds;
    FuzzyDecisionSet m_DecisionSetEther;

    double m_Tolerance = 0.001;
    bool m_Clip = true;

    public ActivityCalibration()
		: base("ampether")
	{
        m_DecisionSetEther = new FuzzyDecisionSet();
	}

    public double ActivityLevel()
    {
        return m_MaxSeconds;
    }
    public void ActivityLevel(double value)
    {
        m_MaxSeconds = value;
    }

    public double Tolerance()
    {
        return m_Tolerance;
    }
    public void Tolerance(double value)
    {
        m_Tolerance = value;
    }

    public bool GateEnabled()
    {
        return m_Clip;
    }
    public void GateEnabled(bool value)
    {
        m_Clip = value;
    }

    public override void Evaluate()
    {
        // Entries sit at half of the level and at the full level, so a level of 10 gives 5 and 10.
        m_DecisionSetEther.AddEntry(m_MaxSeconds / 2d);
        m_DecisionSetEther.AddEntry(m_MaxSeconds);
    }

    public override void Evaluate(double[] raw)
    {
        double[] result;

        // Calculate absolute value signal
        DoubleVector abs = Maths.Abs((DoubleVector)raw);
        SetFlagged(false);

        DoubleVector sorted;
        double mean;

        if (m_Clip)
        {
            double yintercept, slopeDeg;
            bool isMonotonic;
            ComputeStatistics(raw, m_Tolerance, out yintercept, out slopeDeg, out isMonotonic);
            if (isMonotonic || yintercept > 0.2 || slopeDeg > 0.05)
                SetFlagged(true);
        }

        if (!IsFlagged())
        {
            Array.Sort((double[])abs);
            // Positions are truncated toward zero, so 100 samples give 70 and 90.
            sorted = abs.SubVector((int)(0.7 * abs.Length), (int)(0.9 * abs.Length));
            mean = Maths.Mean(sorted);
            result = m_DecisionSetEther.Calculate(mean);

            // When the result is not two memberships, values keeps its earlier contents.
            if (result != null && result.Length == 2)
            {
                values = new double[4];
                values[0] = result[0];
                values[1] = result[1] * 1.2d;
                values[2] = result[0];
                values[3] = result[0];
            }
        }
    }
}
