/*
 * Manages recording types through modal WinForms dialogs. ShowRecordingTypesDialog opens a list
 * form whose add, add-based-on, edit and delete events call back into this controller. The add and
 * edit paths turn a recording type's device/template pairs into DeviceTypeControl instances and
 * show a RecordingTypeForm. They then pass the confirmed result to IRecordingTypeManager,
 * returning null when the user cancels or the save throws. AddBasedOn is a public variant that
 * edits a type with its name locked and leaves saving to the caller. Device plugins and template
 * lists are resolved per device id, with the A1 SAS virtual device mapped onto concrete A1 device
 * ids.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.DataManagement.DeviceSupport;
using Strings = Lorvitor.CommonStrings.Strings;

#endregion

namespace Lorvitor.RecordingTypes
{
    // (RecordingTypeEnum Custom, PSG, Respiratory are Online, A1Ambulatory, T3Ambulatory here)
    public class RecordingTypesController
    {
        /// <summary>
        /// Owner window for every modal dialog this controller opens, so each dialog stays above
        /// the application.
        /// </summary>
        private readonly IWin32Window _applicationWindow;
        private readonly WorkspacePerspective[] _allWorkspacePerspectives;
        private readonly IAnalysisProtocols _analysisProtocols;
        private readonly IRecordingTemplates _templates;
        /// <summary>
        /// Kept unsorted; Reports() hands each form a freshly sorted copy.
        /// </summary>
        private readonly List<ReportTemplateEntry> _allReports;
        private readonly IRecordingTypeManager _manager;
        /// <summary>
        /// Receives the errors swallowed by delete and save, which then report failure only through
        /// false or null return values.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("RecordingTypesController");

        public RecordingTypesController(IWin32Window applicationWindow, WorkspacePerspective[] allWorkspacePerspectives, IAnalysisProtocols analysisProtocols, IRecordingTemplates templates, List<ReportTemplateEntry> allReports, IRecordingTypeManager manager)
        {
            _applicationWindow = applicationWindow;
            _allWorkspacePerspectives = allWorkspacePerspectives;
            _analysisProtocols = analysisProtocols;
            _templates = templates;
            _allReports = allReports;
            _manager = manager;
        }

        public void ShowRecordingTypesDialog()
        {
            // The form gets the manager's current list; the handlers are wired before ShowDialog,
            // and the using block disposes the form after it closes.
            using (var form = new RecordingTypesForm(_manager.GetRecordingTypes()))
            {
                form.AddRecordingType += RecordingTypesFormOnAddRecordingType;
                form.AddRecordingTypeBasedOn += RecordingTypesFormOnAddRecordingTypeBasedOn;
                form.EditRecordingType += RecordingTypesFormOnEditRecordingType;
                form.DeleteRecordingType += RecordingTypesFormOnDeleteRecordingType;
                form.ShowDialog(_applicationWindow);
            }
        }

        private RecordingType RecordingTypesFormOnAddRecordingTypeBasedOn(RecordingType recordingType)
        {
            // The clone is edited so the source type stays untouched if the user cancels. Controls
            // are built from the clone's device/template pairs, which the Id and Name changes
            // below do not affect.
            var clonedRecordingType = new RecordingType(recordingType);
            var controls = CreateControlsForRecordingType(clonedRecordingType);
            // A new Id makes the saved copy a separate entry, and the name is cleared for the user
            // to fill in.
            clonedRecordingType.Id = Guid.NewGuid();
            clonedRecordingType.Name = "";
            clonedRecordingType = EditRecordingType(clonedRecordingType, controls);
            // A cancelled edit returns null and nothing is saved.
            if (clonedRecordingType == null) return null;
            return SaveRecordingType(clonedRecordingType);
        }

        /// <summary>
        /// Mutates the passed object rather than a copy and returns the edited type without saving
        /// it. The "Modified" flag stops repeated calls from stacking suffixes: a first call turns
        /// "X" into "X (modified text)", and later calls keep that name.
        /// </summary>
        public RecordingType AddBasedOn(RecordingType recordingTypeBasedOn)
        {
            if (!recordingTypeBasedOn.Properties.ValueExists("Modified", typeof(bool)))
            {
                recordingTypeBasedOn.Name = string.Format("{0} ({1})", recordingTypeBasedOn.Name, Strings.modified);
                recordingTypeBasedOn.Properties["Modified"] = true;
            }
            // The Id is replaced on every call, even when the suffix was already added.
            recordingTypeBasedOn.Id = Guid.NewGuid();
            var controlsForRecordingType = CreateControlsForRecordingType(recordingTypeBasedOn);
            // Passing false stops the user from renaming, so the suffixed name is kept.
            return EditRecordingType(recordingTypeBasedOn, controlsForRecordingType, false);
        }

        private bool RecordingTypesFormOnDeleteRecordingType(RecordingType recordingType)
        {
            // Anything other than Yes cancels and returns false, which is the same result as a
            // failed delete below.
            if (MessageBoxEx.Show(Strings.DeleteRecordingTypeQuestion, Strings.DeleteRecordingType, MessageBoxButtons.YesNo) != DialogResult.Yes) return false;
            try
            {
                _manager.DeleteRecordingType(recordingType.Id);
                return true;
            }
            catch (Exception exception)
            {
                Logger.Error("Exception caught when deleting recording type", exception);
                return false;
            }
        }


        private RecordingType RecordingTypesFormOnEditRecordingType(RecordingType recordingType)
        {
            var controls = CreateControlsForRecordingType(recordingType);
            RecordingType recordingTypeToSave = EditRecordingType(recordingType, controls);
            if (recordingTypeToSave == null) return null;
            return SaveRecordingType(recordingTypeToSave);
        }

        /// <summary>
        /// Returns the form's RecordingType only on OK, otherwise null. allowEditingName is passed
        /// through to the form.
        /// </summary>
        private RecordingType EditRecordingType(RecordingType recordingType, List<DeviceTypeControl> deviceTypeControlsForRecordingType, bool allowEditingName = true)
        {
            var availableWorkspacePerspectives = _allWorkspacePerspectives.ToList();
            using (var form = new RecordingTypeForm(recordingType, deviceTypeControlsForRecordingType, AddableDeviceTypes(recordingType.Type), availableWorkspacePerspectives, _analysisProtocols, Reports(), allowEditingName))
            {
                form.AddDeviceType += RecordingTypeDialogOnAddDeviceType;
                form.AllowRemovingDeviceType += RecordingTypeDialogOnAllowRemovingDeviceType;
                if (form.ShowDialog(_applicationWindow) == DialogResult.OK)
                {
                    return form.RecordingType;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts from the app's addable devices for this type. Example: for A1Ambulatory the A1,
        /// A1S, T3 and T3S devices are removed from the add list, while Online keeps them all.
        /// </summary>
        private List<DeviceType> AddableDeviceTypes(RecordingTypeEnum recordingTypeEnum)
        {
            var deviceTypes = AppUtilities.GetAddableDeviceTypes(recordingTypeEnum);
            if (recordingTypeEnum != RecordingTypeEnum.Online)
                deviceTypes.RemoveAll(deviceType => (deviceType.DeviceId == "TelmeTec.A1Device" || deviceType.DeviceId == "TelmeTec.A1SDevice" || deviceType.DeviceId == "TelmeTec.T3Device" || deviceType.DeviceId == "TelmeTec.T3SDevice"));
            return deviceTypes;
        }

        /// <summary>
        /// Decides whether a device row may be removed. Online allows any removal, while each
        /// ambulatory type protects its own primary device. Any other type returns false, so no
        /// device can be removed.
        /// </summary>
        private static bool RecordingTypeDialogOnAllowRemovingDeviceType(DeviceTypeControl control, RecordingType recordingType)
        {
            switch (recordingType.Type)
            {
                case RecordingTypeEnum.Online:
                    return true;
                case RecordingTypeEnum.A1Ambulatory:
                    return control.DeviceId != "TelmeTec.A1Device";
                case RecordingTypeEnum.T3Ambulatory:
                    return control.DeviceId != "TelmeTec.T3Device";
            }
            return false;
        }

        private RecordingType RecordingTypesFormOnAddRecordingType()
        {
            // A null result means the type-selection dialog was cancelled, and nothing else is
            // shown.
            var recordingTypeEnum = GetRecordingTypeEnumForNewType();
            if (!recordingTypeEnum.HasValue) return null;
            var controls = CreateControlsForNewRecordingType(recordingTypeEnum.Value);
            var availableWorkspacePerspectives = _allWorkspacePerspectives.ToList();
            // The default layout is picked by label: Online and A1Ambulatory look for "PSG",
            // T3Ambulatory for "Respiratory".
            WorkspacePerspective defaultWorkspaceLayout = null;
            if (recordingTypeEnum.HasValue)
                switch (recordingTypeEnum.Value)
                {
                    case RecordingTypeEnum.Online:
                    case RecordingTypeEnum.A1Ambulatory:
                        defaultWorkspaceLayout = availableWorkspacePerspectives.FirstOrDefault(layout => layout.Label == "PSG");
                        break;
                    case RecordingTypeEnum.T3Ambulatory:
                        defaultWorkspaceLayout = availableWorkspacePerspectives.FirstOrDefault(layout => layout.Label == "Respiratory");
                        break;
                }
            // With no matching label, or another type, the layout id falls back to Guid.Empty.
            var defaultWorkspaceLayoutID = defaultWorkspaceLayout?.ID ?? Guid.Empty;
            var recordingType = new RecordingType
            {
                Id = Guid.NewGuid(),
                Type = recordingTypeEnum.Value,
                WorkspaceLayoutId = defaultWorkspaceLayoutID
            };
            // Unlike EditRecordingType, the name is editable by default and the result is saved
            // immediately after OK.
            using (var form = new RecordingTypeForm(recordingType, controls, AddableDeviceTypes(recordingTypeEnum.Value), availableWorkspacePerspectives, _analysisProtocols, Reports()))
            {
                form.AddDeviceType += RecordingTypeDialogOnAddDeviceType;
                form.AllowRemovingDeviceType += RecordingTypeDialogOnAllowRemovingDeviceType;
                if (form.ShowDialog(_applicationWindow) == DialogResult.OK)
                {
                    var type = form.RecordingType;
                    return SaveRecordingType(type);
                }
            }
            return null;
        }

        private RecordingTypeEnum? GetRecordingTypeEnumForNewType()
        {
            using (var form = new AddRecordingTypeDialog())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return form.SelectedType;
                }
                return null;
            }
        }

        private void RecordingTypeDialogOnAddDeviceType(RecordingTypeForm sender, string deviceId)
        {
            // A device already in the form is ignored, so each device id appears at most once.
            if (sender.SelectedDeviceTypeControls.Any(deviceType => deviceType.DeviceId == deviceId)) return;
            // A newly added device starts with an empty template id, meaning no template is
            // preselected.
            var deviceTypeControl = CreateDeviceTypeControl(deviceId, string.Empty);
            if (deviceTypeControl != null)
                sender.AddDevice(deviceTypeControl);
        }

        private List<DeviceTypeControl> CreateControlsForRecordingType(RecordingType recordingType)
        {
            var result = new List<DeviceTypeControl>();
            foreach (var kvp in recordingType.DeviceAndTemplateIds)
            {
                var deviceId = kvp.Key;
                var templateId = kvp.Value;
                // Stored A1 SAS virtual entries are shown under the concrete device for the type:
                // A1Device for A1Ambulatory, A1OnlineDevice for Online. Other types keep the
                // virtual id. Because TemplatesForDeviceType adds virtual-device templates for
                // both A1 ids, the stored template id can still match.
                if (deviceId == "TelmeTec.A1SASVirtualDevice" && recordingType.Type == RecordingTypeEnum.A1Ambulatory)
                    deviceId = "TelmeTec.A1Device";
                if (deviceId == "TelmeTec.A1SASVirtualDevice" && recordingType.Type == RecordingTypeEnum.Online)
                    deviceId = "TelmeTec.A1OnlineDevice";
                var control = CreateDeviceTypeControl(deviceId, templateId);
                // Devices with no UI plugin are dropped silently, so the form may show fewer
                // devices than the type stores.
                if (control != null)
                {
                    result.Add(control);
                }
            }

            return result;
        }

        private List<DeviceTypeControl> CreateControlsForNewRecordingType(RecordingTypeEnum recordingTypeEnum)
        {
            var result = new List<DeviceTypeControl>();

            // Typed as object because template lists hold mixed template objects.
            object templateToUse = null;
            var deviceIdToUse = "";
            switch (recordingTypeEnum)
            {
                case RecordingTypeEnum.Online:
                    // Online types start with no devices.
                    return result;
                case RecordingTypeEnum.A1Ambulatory:
                    deviceIdToUse = "TelmeTec.A1Device";
                    // The first template found for the device is preselected.
                    templateToUse = TemplatesForDeviceType(deviceIdToUse).FirstOrDefault();
                    break;
                case RecordingTypeEnum.T3Ambulatory:
                    deviceIdToUse = "TelmeTec.T3Device";
                    templateToUse = TemplatesForDeviceType(deviceIdToUse).FirstOrDefault();
                    break;
            }
            // With no RecordingTemplate found, or an unmatched type whose device id stays empty,
            // the list is returned empty and the user adds devices manually.
            if (!(templateToUse is RecordingTemplate)) return result;

            var control = CreateDeviceTypeControl(deviceIdToUse, ((RecordingTemplate)templateToUse).TemplateID);
            if (control != null)
            {
                result.Add(control);
            }
            return result;
        }


        private DeviceTypeControl CreateDeviceTypeControl(string deviceId, string selectedTemplateId)
        {
            // A device without a UI plugin yields null, and callers skip it.
            var deviceUiPlugin = AppUtilities.GetDeviceUiPlugin(deviceId);
            if (deviceUiPlugin == null) return null;
            bool hasTemplates;
            List<object> templates = new List<object>();
            // Generic video offers media profiles as its templates regardless of the plugin's
            // capability flags.
            if (deviceId == "TelmeTec.GenericVideo")
            {
                hasTemplates = true;
                templates = MediaProfileManager.Instance.GetMediaProfiles().OfType<object>().ToList();
            }
            else
            {
                // Other devices show templates only when the plugin's caps include the Templates
                // bit.
                hasTemplates = (deviceUiPlugin.Caps & DeviceUICaps.Templates) == DeviceUICaps.Templates;
                if (hasTemplates)
                    templates = TemplatesForDeviceType(deviceId);
            }
            return new DeviceTypeControl(deviceId, deviceUiPlugin.Name, deviceUiPlugin.LargeImage, hasTemplates, templates, selectedTemplateId);
        }

        private List<object> TemplatesForDeviceType(string deviceTypeId)
        {
            // OfType<object> widens the result to List<object> so extra template kinds can be
            // appended.
            var templates = _templates.FindForDevice(deviceTypeId).OfType<object>().ToList();
            if (deviceTypeId == "TelmeTec.A1Device" || deviceTypeId == "TelmeTec.A1OnlineDevice")
            {
                // Both A1 device ids also offer the templates stored under the A1 SAS virtual
                // device, matching the id mapping in CreateControlsForRecordingType.
                templates.AddRange(_templates.FindForDevice("TelmeTec.A1SASVirtualDevice"));
            }
            return templates;
        }

        private List<ReportTemplateEntry> Reports()
        {
            // Sorted by name into a new list on each call, so forms cannot reorder the shared
            // list.
            return _allReports.OrderBy(report => report.Name).ToList();
        }

        private RecordingType SaveRecordingType(RecordingType recordingType)
        {
            try
            {
                // Returning the same instance lets callers tell success from failure by null.
                _manager.SaveRecordingType(recordingType);
                return recordingType;
            }
            catch (Exception exception)
            {
                Logger.Error("Exception caught when saving recording type", exception);
                // A failed save returns null, the same value as a cancelled edit, so callers
                // cannot tell the two apart.
                return null;
            }
        }
    }
}
