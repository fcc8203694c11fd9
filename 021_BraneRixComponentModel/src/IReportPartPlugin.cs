/*
 * Plugin for a report part: category, thumbnail, comparison flag, and factories for the part
 * within a workspace and for its editor control.
 */
#region Namespaces

using System.Drawing;
using System.Windows.Forms;


#endregion

namespace BraneRix.ComponentModel
{
    #region Interfaces

    public interface IReportPartPlugin : IPlugin
    {
        bool ComparisonPart { get; }
        string Category { get; }
        Image Thumbnail { get; }
        IReportPart CreateReportPart( IWorkspace workspace );
        Control CreateEditor();
    }
    #endregion
}
