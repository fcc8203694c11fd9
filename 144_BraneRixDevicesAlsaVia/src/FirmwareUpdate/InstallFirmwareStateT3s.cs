/*
 * Second-generation install state that supplies its own FileHashes table for FWARMX.bin,
 * FWARMX.dat and manifest.json; the manifest.json entry holds the same string as in the A1s table.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;

namespace BraneRix.Devices.AlsaVia.FirmwareUpdate
{
    public class InstallFirmwareStateT3s : InstallFirmwareStateSecondGen
    {
        public InstallFirmwareStateT3s(IWorkspace workspace, UpdateFirmwareDialog dialog) : base(workspace, dialog)
        {
            FileHashes = new Dictionary<string, string>()
            {
                { "FWARMX.bin", "2fb90078030cb37e7d5ac908312634e1" },
                { "FWARMX.dat", "661d24c9ff230278420bd9fe110662ef" },
                { "manifest.json", "38aea0cc664505e0d070b6abe1261465" }
            };
        }
    }
}
