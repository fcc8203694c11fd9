// Written from its callers: BraneRix.UI.Core.UIConstants (the older viewer's ViewerConstants, the Wizard's
// Constants). Only the member built code calls.
using System.Drawing;

namespace BraneRix.UI.Core
{
    public static class UIConstants
    {
        /// <summary>Back colour of dialog headers and the wizard's step strip (drawn on in white).</summary>
        public static readonly Color DialogHeaderColor = Color.FromArgb(45, 78, 126);
    }
}
