namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The captioned panel 046's (and 151's) forms place as BraneRix.UI.Forms.InfoPanel: 145's InfoPanel, built in Core
    /// (written for this build).
    /// </summary>
    public class InfoPanel : BraneRix.PelmeRel.InfoPanel
    {
    }
}
