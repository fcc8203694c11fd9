/*
 * First-generation install state with an empty FileHashes table that reports upload confirmation
 * as not possible.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;

namespace BraneRix.Devices.AlsaVia.FirmwareUpdate
{
    public class InstallFirmwareStateA1 : InstallFirmwareStateFirstGen
    {
        public InstallFirmwareStateA1(IWorkspace workspace, UpdateFirmwareDialog dialog) : base(workspace, dialog)
        {
            FileHashes = new Dictionary<string, string>();
        }

        protected override bool UploadConfirmationPossible => false;
    }
}
