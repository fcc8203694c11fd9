using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Task window for technician notes with ID "Lorvitor.TechnicianNotesList"; Default is false and the
    /// order is 1.
    /// </summary>
    public class TechnicianNotesControlPlugin : TaskWindowPlugin
    {
        public override Control CreateControl(IWorkspace workspace)
        {
            // Each call builds a new control bound to the given workspace.
            return new TechnicianNotesControl(workspace);
        }

        public override Image Image => Images.Markers1;

        public override string ID => "Lorvitor.TechnicianNotesList";

        public override string Name => Strings.Notes;

        public override bool Default => false;

        public override int TaskWindowOrder => 1;
    }
}
