/*
 * Collects a run of DataIndexRange samples, tracking the lowest value passed to Add and whether
 * any sample exceeded 0.9. GetThreshold eases from 0.8 to 0.7 as a run that passed 0.9 grows.
 * ToRange turns the run into one range spanning its first to last sample, optionally after
 * trimming.
 */
using BraneRix.ComponentModel;
using System.Linq;
using System.Collections.Generic;

internal sealed class ValueRunTracker
{
    private List<DataIndexRange<double>> m_nonDoorAmpCollection;
    private bool m_isDoor;
    /// <summary>
    /// Counts Add calls only, so it trails GetCount by one for the constructor's sample.
    /// </summary>
    private int m_count;
    private double m_minDoorAmplitudeValue;


    public ValueRunTracker(DataIndexRange<double> sample)
    {
        // The constructor's sample does not update the minimum; it stays infinite until Add is
        // called.
        this.SetMinimum(double.PositiveInfinity);
        m_nonDoorAmpCollection = new List<DataIndexRange<double>>();
        if (sample.Value > 0.9)
        {
            m_isDoor = true;
        }
        m_nonDoorAmpCollection.Add(sample);
    }

    public double GetMinimum()
    {
        return m_minDoorAmplitudeValue;
    }

    private void SetMinimum(double value)
    {
        m_minDoorAmplitudeValue = value;
    }

    public double GetThreshold()
    {
        if (!m_isDoor)
        {
            return 0.9;
        }
        // Example: for a run past 0.9, three Add calls give 0.8, five give 0.75, and six or more
        // give 0.7.
        if (m_count < 4)
        {
            return 0.8;
        }
        if (m_count < 6)
        {
            return 0.75;
        }
        return 0.7;
    }
    public int GetCount()
    {
        return m_nonDoorAmpCollection.Count;
    }
    public void Add(DataIndexRange<double> sample)
    {
        if (sample.Value < GetMinimum())
        {
            SetMinimum(sample.Value);
        }
        if (sample.Value > 0.9)
        {
            m_isDoor = true;
        }
        m_count += 1;
        m_nonDoorAmpCollection.Add(sample);
    }
    /// <summary>
    /// Removes samples below 0.8 from the end only; it can empty the run, after which ToRange
    /// throws from First.
    /// </summary>
    public void TrimTrailing()
    {
        while (m_nonDoorAmpCollection.Count > 0)
        {
            if (m_nonDoorAmpCollection.Last().Value < 0.8)
            {
                m_nonDoorAmpCollection.RemoveAt(m_nonDoorAmpCollection.Count - 1);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// The range value is always 1, whatever the samples held.
    /// </summary>
    public DataIndexRange<double> ToRange()
    {
        return new DataIndexRange<double>(1, m_nonDoorAmpCollection.First().FirstIndex, m_nonDoorAmpCollection.Last().LastIndex);
    }

    /// <summary>
    /// Goes through Add so merged samples update the minimum, the 0.9 flag and the count.
    /// </summary>
    internal void MergeFrom(ValueRunTracker collection)
    {
        foreach (DataIndexRange<double> sample in collection.m_nonDoorAmpCollection)
        {
            this.Add(sample);
        }
    }
}
