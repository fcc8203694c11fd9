/*
 * First-generation install state that only supplies its FileHashes table, mapping each of two
 * expected update file names to a hash string; upload confirmation follows the base class.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;

namespace BraneRix.Devices.AlsaVia.FirmwareUpdate
{
    public class InstallFirmwareStateT3 : InstallFirmwareStateFirstGen
    {
        public InstallFirmwareStateT3(IWorkspace workspace, UpdateFirmwareDialog dialog) : base(workspace, dialog)
        {
            FileHashes = new Dictionary<string, string>
            {
                { "$NOXPRG$.bin","c48411d33968620f0dda1be4a23b1624" },
                { "$T32UPG$.bin", "e5cc34c17c4e10527560fc145d72f22d" },
            };
        }
    }
}
