using Lorvitor.ComponentModel;

// The half of LimbMovementPhase that attaches a movement processor to a leg stream: the
// movements are scored on the active scoring, where the PLM series look for them.
internal sealed partial class LimbMovementPhase
{
    private void SetSignalProcessor(string signal)
    {
        var stream = Streams.Open(signal);
        var active = Scorings.Active;
        smSmarts.Add(new LimbMovementDetector2(stream, active, mySettings, myAdaptiveThreshold, marker => active.Add(marker)));
    }
}
