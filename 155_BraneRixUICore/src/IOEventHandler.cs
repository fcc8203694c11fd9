/*
 * Signature for handlers of IO events that carry IOEventArgs.
 */
namespace BraneRix.UI.Core
{
    public delegate void IOEventHandler(object sender, IOEventArgs e);
}
