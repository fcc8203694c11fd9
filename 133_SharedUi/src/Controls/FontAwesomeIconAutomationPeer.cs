/*
 * Automation peer that presents its owner to UI Automation clients as an image.
 */
namespace SharedUi.Controls;

public class FontAwesomeIconAutomationPeer : Microsoft.UI.Xaml.Automation.Peers.FrameworkElementAutomationPeer
{
    public FontAwesomeIconAutomationPeer(Microsoft.UI.Xaml.FrameworkElement owner) : base(owner)
    {
    }

    protected override Microsoft.UI.Xaml.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
    {
        return Microsoft.UI.Xaml.Automation.Peers.AutomationControlType.Image;
    }

    /// <summary>
    /// Returning true keeps the icon in the control view of the automation tree, not only the raw
    /// view.
    /// </summary>
    protected override bool IsControlElementCore()
    {
        return true;
    }
}
