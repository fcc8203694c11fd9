/*
 * Font Awesome SVG icon that supplies its own accessibility automation peer.
 */
using FontAwesome6.Svg;

namespace SharedUi.Controls;

public class FontAwesomeIcon : SvgAwesome
{
    protected override Microsoft.UI.Xaml.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
    {
        return new FontAwesomeIconAutomationPeer(this);
    }
}
