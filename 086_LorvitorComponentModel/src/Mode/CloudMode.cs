/*
 * Enumerates cloud operating modes, several of them under more than one name.
 */
namespace Lorvitor.ComponentModel.Mode
{
    public enum CloudMode
    {
        None,
        InLab,
        Scoring,
        Settings,
        LorvitorCentral,
        Cloud,
        OnlineMode,
        Review,
        PROD,
        FullCloudMode, AirGapMode,
        Test,
        CloudStudies = Cloud,
        WorkspaceManager,
        /// <summary>
        /// These are aliases: Offline, LocalMode and Local equal None, Online equals OnlineMode,
        /// and Enabled equals Cloud.
        /// </summary>
        Offline = None, LocalMode = None, Local = None, Online = OnlineMode, Enabled = Cloud
    }
}
