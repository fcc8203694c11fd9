/*
 * A library-set command that reports itself visible for every entry and returns true for Divider.
 */
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace Lorvitor.CloudConnector.Drarovel
{
    public class LogoutRecordingGroupCommand : LibrarySetCommand
    {
        DrarovelRecordingGroup _group;

        public LogoutRecordingGroupCommand(DrarovelRecordingGroup group)
        {
        }

        public override void Execute(IWorkspace workspace, RecordingEntry entry, BaseLibrarySet set)
        {
        }

        /// <summary>
        /// Visibility ignores the entry, so this returns true for every entry.
        /// </summary>
        public override bool IsVisible(RecordingEntry entry)
        {
            return true;
        }

        public override bool Divider
        {
            get
            {
                return true;
            }
        }
    }

}
