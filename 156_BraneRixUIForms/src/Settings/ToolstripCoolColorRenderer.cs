using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Paints the tool strips of the settings dialogs with CoolColorTable (CornflowerBlue tints)
    /// and square corners. The page lists down the side of the vertical dialogs pass true: their
    /// strip is drawn without its border line.
    /// </summary>
    public class ToolstripCoolColorRenderer : ToolStripProfessionalRenderer
    {
        private readonly bool _noBorder;

        public ToolstripCoolColorRenderer() : this(false)
        {
        }

        public ToolstripCoolColorRenderer(bool noBorder) : base(new CoolColorTable())
        {
            _noBorder = noBorder;
            RoundedEdges = false;
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (!_noBorder)
                base.OnRenderToolStripBorder(e);
        }
    }
}
