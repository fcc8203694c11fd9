/*
 * Queries the drive status and decides from the reply whether the drives need formatting.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command that initializes the check of the drive status
    /// </summary>
    public class CheckDriveStatusCommand : DeviceCommand
    {
        #region Fields

        /// <summary>
        /// Index 17 is the character right after '=' in a reply beginning '$CMD$DriveStatus='.
        /// </summary>
        private const int ResponseIndex = 17;

        #endregion Fields

        private const string Command = "$CMD$DriveStatus=?;";

        #region Public Methods

        public static bool DeviceRequiresFormat(string fileContent)
        {
            // The character code is cast with no range check, and only Incorrect and
            // IncorrectAndDirty give true; a reply shorter than 18 characters throws.
            var drivaStatus = (DriveStatusResponse) fileContent[ResponseIndex];
            return drivaStatus == DriveStatusResponse.Incorrect || drivaStatus == DriveStatusResponse.IncorrectAndDirty;
        }

        public override string GetCommandString()
        {
            return Command;
        }

        #endregion Public Methods
    }
}
