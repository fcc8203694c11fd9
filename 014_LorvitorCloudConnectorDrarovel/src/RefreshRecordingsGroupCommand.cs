using BraneRix.ComponentModel;
using BraneRix.CommonStrings;


namespace Lorvitor.CloudConnector.Drarovel
{
    /// <summary>
    /// Delegates to the base refresh only for DrarovelRecordingGroup sets. Any exception is swallowed,
    /// so a failed refresh is silent.
    /// </summary>
    public class RefreshRecordingsGroupCommand : LibrarySetCommand
    {
        public RefreshRecordingsGroupCommand()
        {
            Label = Strings.RefreshRecordings;
            ID = "Refresh";
            LocationCommand = true;
        }

        public override void Execute(IWorkspace workspace, RecordingEntry entry, BaseLibrarySet set)
        {
            try
            {
                if (set is DrarovelRecordingGroup)
                {
                    base.Execute(workspace, entry, set);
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
