/*
 * Holds a list of samples, each made of a time, an integer index and an amplitude array. It also
 * holds a list of arousal markers that carry a maximum amplitude property. Samples can be looked
 * up by their stored index or by list position, and times are derived from a separately set start
 * time. Markers are addressed by list position, and UpdateMarker keeps the larger of the stored
 * and the new maximum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ScoringEngine.Core;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

/// <summary>
/// Keeps indexed samples with their start time, and the arousal markers created from them
/// </summary>
internal sealed class SampleBuffer
{
    DateTime m_StartTime;
    private List<Tuple<DateTime, int, double[]>> m_Breaths = new List<Tuple<DateTime, int, double[]>>();
    int m_LastHyperpneaIndex = -1000;
    List<Marker> m_Hyperpneas = new List<Marker>();

    public SampleBuffer() {}

    public bool ContainsIndex(int index)
    {
        // The search is linear and matches the stored index, not the list position; with duplicate
        // indexes the first match wins.
        return m_Breaths.Find(t => t.Item2 == index) != null;
    }

    public int Count()
    {
        return m_Breaths.Count;
    }

    public Tuple<DateTime, int, double[]> FindSample(int index)
    {
        // Returns null when no sample carries the index.
        return m_Breaths.Find(t => t.Item2 == index);
    }

    public Tuple<DateTime, int, double[]> GetSample(int index)
    {
        // Unlike FindSample, this takes a list position and throws when the position is out of
        // range.
        return m_Breaths[index];
    }

    public void AddSample(DateTime time, int index, double[] amplitudes)
    {
        m_Breaths.Add(new Tuple<DateTime, int, double[]>(time, index, amplitudes));
    }

    public DateTime GetStartTime()
    {
        return m_StartTime;
    }

    public void SetStartTime(DateTime time)
    {
        m_StartTime = time;
    }

    public DateTime OffsetToTime(int index, TimeSpan multiplier)
    {
        // For example, index 30 with a 0.5 s multiplier gives the start time plus 15 s.
        return GetStartTime().AddSeconds(index * multiplier.TotalSeconds);
    }

    internal void AddMarker(Period period, SignalType type, double max)
    {
        Marker marker = new Marker(period, FullTypes.Arousal.Default, type, null);
        // The maximum is stored as text, and UpdateMarker parses it back.
        marker.Properties.Add(Strings.MaximumAmplitude, Utilities.DoubleValueToString(max));
        m_Hyperpneas.Add(marker);
    }

    internal Marker GetMarker(int hyperpneaIndex)
    {
        return m_Hyperpneas[hyperpneaIndex];
    }

    internal void UpdateMarker(Marker marker, int index, double max)
    {
        double result;
        // If the stored value does not parse, the property is left as it was and the new max is
        // dropped.
        if (Utilities.TryParseInvariant(marker.Properties[Strings.MaximumAmplitude].Value, out result))
        {
            max = Math.Max(max, result);
            marker.Properties.Add(Strings.MaximumAmplitude, Utilities.DoubleValueToString(max));
        }
        // An index at or past the end of the list is ignored rather than appended.
        if (index < m_Hyperpneas.Count) m_Hyperpneas[index] = marker;
    }

    internal int MarkerCount()
    {
        return m_Hyperpneas.Count;
    }
}
