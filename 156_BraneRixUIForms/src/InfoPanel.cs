namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The captioned panel the forms place as BraneRix.UI.Forms.InfoPanel: InfoPanel, built in Core.
    /// </summary>
    public class InfoPanel : BraneRix.PelmeRel.InfoPanel
    {
    }
}
