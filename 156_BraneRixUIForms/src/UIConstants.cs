// Written for this build (no part holds it): BraneRix.UI.Core.UIConstants, which 063 imports as
// ViewerConstants and 156's Wizard as Constants. Only the member built code calls.
using System.Drawing;

namespace BraneRix.UI.Core
{
    public static class UIConstants
    {
        /// <summary>Back colour of dialog headers and the wizard's step strip (drawn on in white).</summary>
        public static readonly Color DialogHeaderColor = Color.FromArgb(45, 78, 126);
    }
}
