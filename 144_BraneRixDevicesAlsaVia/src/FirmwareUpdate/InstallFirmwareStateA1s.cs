/*
 * Second-generation install state that only supplies its FileHashes table, mapping each expected
 * update file name (FWARMX.bin, FWARMX.dat and manifest.json) to a hash string.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;

namespace BraneRix.Devices.AlsaVia.FirmwareUpdate
{
    public class InstallFirmwareStateA1s : InstallFirmwareStateSecondGen
    {
        public InstallFirmwareStateA1s(IWorkspace workspace, UpdateFirmwareDialog dialog) : base(workspace, dialog)
        {
            FileHashes = new Dictionary<string, string>()
            {
                { "FWARMX.bin", "25af39082e500f97c7ed4ec4401de31e" },
                { "FWARMX.dat", "f0e9dd7271234aaffe1708b385fdb845" },
                { "manifest.json", "38aea0cc664505e0d070b6abe1261465" }
            };
        }
    }
}
