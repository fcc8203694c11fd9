// Written from its callers: no plugin registers the part's report part (a part that nothing registers); this one
// registers it, as the plugins register theirs.
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGPTT
{
    /// <summary>Registers the pulse-transit-time section (PTT drops near respiratory events, desaturations and limb movements; PTT values).</summary>
    public sealed class PTTReportPartPlugin : ReportPartPlugin
    {
        public override string Category { get { return Strings.CategoryRespiratory; } }

        public override System.Drawing.Image Thumbnail { get { return null; } }

        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new PTTReportPart();
        }

        public override string ID { get { return "BraneRix.ReportPart.PTT"; } }

        public override string Name { get { return "PTT Summary"; } }

        public override Version Version { get { return new Version(1, 0, 0); } }

        public override Control CreateEditor()
        {
            return null;
        }
    }
}
