namespace Lorvitor.ComponentModel.Mode
{
    /// <summary>
    /// None is the default value, so an unset mode reads as None.
    /// </summary>
    public enum CloudMode
    {
        None,
        InLab,
        Scoring,
        Settings,
        LorvitorCentral, // name 130's AddToLibraryCommand uses
        Cloud, // the program works on the cloud (130 sets it on opening a cloud recording; 117, 140 read it); appended
        OnlineMode, // name 130's ConnectionStatusCommand uses (online recording in cloud mode)
        CloudViewOnlyMode, // name 130's NewSheetCommand uses (a cloud recording opened to view only: no new sheets)
        PROD, // name 130's ResetLibraryCommand uses (the library may be reset only in this mode)
        OnPremise = None // name 130's OpenRecordingCommand/NewWorkspaceCommand use: working locally, not in cloud mode (as None)
    }
}
