using System.Collections.Generic;
using System.Linq;

// Written from its callers: the half of FeatureExtractionPhase that its Initialize and Process call.
internal sealed partial class FeatureExtractionPhase
{
    /// <summary>True when one of the names is an input stream of the phase.</summary>
    bool SignalNameIsValid(string[] names) => names.Any(Streams.Contains);

    /// <summary>Opens each input stream for reading forward; each is added to featuresNames, the streams the feature
    /// calculator is handed as present (it picks its aliases among them).</summary>
    void ConnectStreams()
    {
        foreach (var name in Streams.Names)
        {
            Streams.Open(name);
            featuresNames.Add(name);
        }
    }

    /// <summary>True when the epoch's samples of the stream hold an invalid (NaN) sample.</summary>
    static bool HasInvalidSamples(Dictionary<string, double[]> samples, string name) =>
        samples.TryGetValue(name, out var values) && values.Any(double.IsNaN);
}
