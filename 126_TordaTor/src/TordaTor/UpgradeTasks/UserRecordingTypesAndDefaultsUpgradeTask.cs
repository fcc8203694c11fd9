/*
 * Replaces recording types in the new database with those from the old one. Each old type's ID is
 * deleted from the new database, non-remote types have listed device entries removed from their
 * device-template map, and then all old types are saved.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace TordaTor.UpgradeTasks
{
    /// <summary>
    /// Copies user settings contained within the oldDb to the NewDb.  Existing
    /// user settings are completely overwritten by the contents of the oldDb.
    /// </summary>
    internal class UserRecordingTypesAndDefaultsUpgradeTask : UpgradeTask
    {
        protected override void OnPerformUpgrade()
        {
            var recordingTypes = RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(OldDb);

            foreach (var recordingType in recordingTypes)
            {
                RecordingTypeLocalSettingsProvider.DeleteRecordingTypeFromExternal(NewDb, recordingType.Id);
                RemoveW7Devices(recordingType);
            }

            RecordingTypeLocalSettingsProvider.SaveRecordingTypesToExternal(NewDb, recordingTypes);    
        }

        public override string Label
        {
            get { return "User Recording Types and Defaults"; }
        }

        private void RemoveW7Devices(RecordingType r)
        {
            // Remote recording types keep their device-template map unchanged.
            if (r.Type == RecordingTypeEnum.Remote) return;

            // Device keys are matched against _w7Devices without regard to case, and ToDictionary
            // builds a new map. For example, {"telmetec.sentecsdm": "t1", "Other": "t2"} becomes
            // {"Other": "t2"}.
            var remainingDevices = r.DeviceAndTemplateIds.Where(d => !UsesW7(d));
            r.DeviceAndTemplateIds = remainingDevices.ToDictionary(d => d.Key, d=>d.Value);
        }

        private bool UsesW7(KeyValuePair<string, string> device)
        {
            return _w7Devices.Contains(device.Key, System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// These are the device keys removed from non-remote recording types; the comparison
        /// ignores case.
        /// </summary>
        private List<string> _w7Devices = new List<string>()
        {
            "TelmeTec.ElratroRespSense",
            "TelmeTec.DeVilbissCube",
            "TelmeTec.DeVilbissCube2",
            "TelmeTec.ResMedS10",
            "TelmeTec.ResMedSerialAdapter",
            "TelmeTec.RadiometerTCM4",
            "TelmeTec.RadiometerTCM40",
            "TelmeTec.SenTecSDM",
            "TelmeTec.MasimoRadical7"
        };
    }
}
