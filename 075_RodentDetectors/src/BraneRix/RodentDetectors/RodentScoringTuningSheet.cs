using Lorvitor.ApplicationModel;

namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Written from its plugin: the rule-based scoring's tuning sheet, its page
    /// the tuning control (the scoring's settings, its four inputs over a signal view and hypnogram, retune, load and save).
    /// </summary>
    public class RodentScoringTuningSheet : AppSheet
    {
        public RodentScoringTuningSheet(IWorkspace workspace) : this(workspace, string.Empty) { }

        public RodentScoringTuningSheet(IWorkspace workspace, string name)
            : base(workspace, string.IsNullOrEmpty(name) ? Strings.MS5_DETECTOR_NAME : name)
        {
        }

        public override System.Windows.Forms.Control CreateUI()
        {
            this.Control = new RodentScoring2TuningControl(Workspace);
            return this.Control;
        }

        public override ISheetPlugin Plugin { get { return new RodentScoring2TuningSheetPlugin(); } }

        public override int GroupCategory { get { return 0; } }

        public override bool IsLoaded { get { return true; } }
    }
}
