using System.Collections.Generic;
using Lorvitor.ComponentModel;

// The other half of EngineEntry (EngineEntry.cs), which stands in no part: the setters its constructor
// calls (ak), the detector it wraps (gz / GetInstance), its status setter and the entries it depends on,
// as AnalysisEntry (Detector, Status setter) had them.
internal sealed partial class EngineEntry
{
    private void ak(DetectorStatus value) => status = value;

    private void ak(List<EngineEntry> value) => linkedEntries = value;

    internal IDetector gz() => detector;

    internal IDetector GetInstance() => detector;

    internal void SetStatus(DetectorStatus value) => status = value;

    internal List<EngineEntry> DependsOn() => linkedEntries;
}
