/*
 * Command that opens the group settings dialog and, after the user confirms, saves the group
 * through the recording indexer, rebuilds its client and refreshes the listing.
 */
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using System.Windows.Forms;

namespace Lorvitor.CloudConnector.Drarovel
{
    public class ShowPropertiesCommand : LibrarySetCommand
    {
        private DrarovelRecordingGroup _drarovelRecordingGroup;
        public ShowPropertiesCommand()
        {
            Label = Strings.PropertiesDot;
            ID = "Properties";
            LocationCommand = false;
   
        }

        public ShowPropertiesCommand(DrarovelRecordingGroup drarovelRecordingGroup)
        {
            _drarovelRecordingGroup = drarovelRecordingGroup;
        }

        public override void Execute(IWorkspace workspace, RecordingEntry entry, BaseLibrarySet set)
        {
            try
            {
                // Only an instance built with a group does anything; the parameterless constructor
                // leaves this field null, so Execute then returns without a dialog.
                if (_drarovelRecordingGroup != null)
                {
                    var window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                    // The dialog edits the set passed in, while the client rebuild below works on
                    // the group stored at construction.
                    if (DrarovelRecordingGroup.ShowProperties(window, set as DrarovelRecordingGroup))
                    {
                        workspace.Application.RecordingIndexer.UpdateGroup(set as IDbSerializable);
                        // Clearing Client first is required, because CreateClient builds a new
                        // client only while Client is null.
                        _drarovelRecordingGroup.Client = null;
                        _drarovelRecordingGroup.CreateClient();
                        set.Refresh();
                    }
                }
            }
            catch
            {
            }

        }

        public override bool IsVisible(RecordingEntry entry)
        {
            return true;
        }
    }
}
