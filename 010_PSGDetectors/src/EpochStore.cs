/*
 * Keeps two independent collections: a list of channel id and sample array pairs, and a list of
 * stage runs built by AddStage. It also holds a start time for turning stage indices into times.
 * Channel lookups search the list in order and return the first match; FindEpoch gives null when
 * none matches.
 */
using System;
using System.Collections.Generic;
using BraneRix.PSGDetectors;

internal sealed class EpochStore
{
    private SortedList<int, StageEntry> _scoringStages;
    private readonly List<Tuple<int, double[]>> _channels = new List<Tuple<int, double[]>>();
    private readonly List<SortedList<int, StageEntry>> _epochs = new List<SortedList<int, StageEntry>>();
    private DateTime time;
    
    public EpochStore()
    {
    }

    public bool ContainsEpoch(int channelId)
    {
        {
            return _channels.Find(channel => channel.Item1 == channelId) != null;
        }
    }
    
    public int EpochCount()
    {
        return _channels.Count;
    }
    
    public Tuple<int, double[]> FindEpoch(int channelId)
    {
        {
            return _channels.Find(channel => channel.Item1 == channelId);
        }
    }
    
    public Tuple<int, double[]> GetEpoch(int i)
    {
        return _channels[i];
    }
    
    public void AddEpoch(int channelId, double[] channel)
    {
        _channels.Add(new Tuple<int, double[]>(channelId, channel));
    }

    public DateTime StartTime()
    {
        return time;
    }

    public void StartTime(DateTime newTime)
    {
        time = newTime;
    }
    
    public DateTime EpochTimeAt(int stage, TimeSpan intervalDuration)
    {
        return StartTime().AddSeconds(stage * intervalDuration.TotalSeconds);
    }

    private int CurrentProgress = -1000;
    public void AddStage(int first, Tuple<string, double> progress)
    {
        // A new run starts whenever first is more than one past the previous index, and the -1000
        // seed makes the first call open a run for any first above -999. Adding 3, 4, 5, 9 gives
        // runs {3,4,5} and {9}. A smaller or equal index joins the current run, and a repeated key
        // there makes SortedList.Add throw.
        int diff = first - CurrentProgress;
        if (diff > 1)
        {
            _scoringStages = new SortedList<int, StageEntry>();
            _epochs.Add(_scoringStages);
        }
        _scoringStages.Add(first, new StageEntry(progress.Item1, progress.Item2));
        
        CurrentProgress = first;
    }
    
    public int StageRunCount()
    {
        return _epochs.Count;
    }
    
    public SortedList<int, StageEntry> GetStageRun(int epoch)
    {
        return _epochs[epoch];
    }
}
