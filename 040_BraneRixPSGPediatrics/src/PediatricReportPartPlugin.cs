// Written from its callers: no plugin registers the part's report part (a part that nothing registers); this one
// registers it, as the plugins register theirs.
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGPediatrics
{
    /// <summary>Registers the pediatric respiratory, oximetry and pulse section.</summary>
    public sealed class PediatricReportPartPlugin : ReportPartPlugin
    {
        public override string Category => Strings.CategoryRespiratory;

        public override System.Drawing.Image Thumbnail => null;

        public override IReportPart CreateReportPart(IWorkspace workspace) => new PediatricReportPart();

        public override string ID => "BraneRix.ReportPart.Pediatric";

        public override string Name => "Pediatric Summary";

        public override Version Version => new Version(1, 0, 0);

        public override Control CreateEditor() => null;
    }
}
