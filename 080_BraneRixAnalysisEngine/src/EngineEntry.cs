/*
 * Wraps one detector together with its plugin descriptor as an analysis entry that exposes status,
 * message and progress.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;


internal sealed partial class EngineEntry : IAnalysisEntry
{
    private          List<EngineEntry> linkedEntries;
    private readonly IDetector         detector;
    private readonly IDetectorPlugin   detectorPlugin;
    private          DetectorStatus    status;

    internal EngineEntry(IDetector detector, IDetectorPlugin detectorPlugin)
    {
        this.detectorPlugin = detectorPlugin;
        this.detector       = detector;
        ak(DetectorStatus.Ready);
        ak(new List<EngineEntry>());
    }

    public IDetectorPlugin Info
    {
        get { return detectorPlugin; }
    }

    public DetectorStatus Status
    {
        get { return status; }
    }

    public string Message
    {
        // Gives empty text when gz() returns null.
        get { return gz() == null ? string.Empty : gz()!.Message; }
    }

    public double Progress
    {
        // Reports 1.0, meaning complete, when gz() returns null.
        get { return gz()?.Progress ?? 1.0; }
    }

    public override string ToString()
    {
        // Gives, for example, "Category Name Ready"; a null Info leaves the first two parts empty.
        return string.Format("{0} {1} {2}", Info?.Category, Info?.Name, Status);
    }
}
