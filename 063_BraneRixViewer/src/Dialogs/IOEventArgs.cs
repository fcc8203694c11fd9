/*
 * Declares the handler delegate for IOEventArgs events and an enum that tells reading from
 * writing.
 */
namespace BraneRix.Viewer.Dialogs
{
    using System.Windows.Forms;
    using BraneRix.ApplicationModel;
    using BraneRix.ComponentModel;

    public delegate void IOEventHandler(object sender, IOEventArgs e);

    public enum IOOperationType
    {
        Read,
        Write
    }
}
