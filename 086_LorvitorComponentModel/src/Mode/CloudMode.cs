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
        Review, // name 130's WorkspaceWindow uses (a cloud recording opened for review only)
        PROD, // name 130's ResetLibraryCommand uses (the library may be reset only in this mode)
        FullCloudMode, AirGapMode, // names 156's TechnicianInfoPage uses (the technician name is hidden in these modes)
        Test, // name 156's GeneralPage uses (a cloud test mode: it hides the local data-location, auto-save and epoch settings as in Cloud)
        CloudStudies = Cloud, // name 145's results page uses (a cloud workspace's study opened in cloud mode)
        WorkspaceManager, // name 046's AnalysisProtocolSheetPlugin uses (no Analysis menu in this mode)
        Offline = None, LocalMode = None, Local = None, Online = OnlineMode, Enabled = Cloud // Local, Online, Enabled: names 140 uses; names 151's scorings controller and entry use for the plain local program (not in cloud mode)
    }
}
