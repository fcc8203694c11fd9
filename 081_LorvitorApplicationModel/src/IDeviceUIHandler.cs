/*
 * UI operations a device plugin is handed through RegisterUIHandlers: starting online recordings,
 * stopping, ejecting and resetting devices, calibration, impedance checks, downloads, firmware
 * upgrades, and managing rooms, sensors, recording types and templates. Long-running actions such
 * as starting a recording, ejecting and downloading return tasks, while the dialogs that add or
 * edit a device return the resulting DeviceInformation.
 */
using System;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface IDeviceUIHandler
	{
		Task<StartOnlineRecordingResult> ShowStartOnlineRecordingDialogAsync(IWorkspace workspace, Guid? roomId, IOnlineRecordingAdapter adapter);
		void ShowRecordingTypesDialog(IWorkspace workspace);
		void ShowRoomManagerDialog(IWorkspace workspace);
		Task<bool> EjectDeviceAsync(IWorkspace workspace, bool checkPressureCalibration);
		bool ResetDevice(IWorkspace workspace);
		Task ContinueWithRecordingAsync(IWorkspace workspace, IRecording recording);
		bool StopRecording(bool silent, bool closing, bool allowStandby);

        void ConfigureDownloadDevice(IWorkspace workspace, DeviceInformation deviceInfo);
		DeviceInformation AddNewDeviceViaDialogs(IWorkspace workspace, DeviceInformation deviceInfo);
		DeviceInformation EditDeviceInformationViaDialogs(IWorkspace workspace, DeviceInformation deviceInfo);
		void StartCalibration(IWorkspace workspace, IDevice device);
		void StopCalibration(IWorkspace workspace, IDevice device);
		void StartImpedanceCheck(IWorkspace workspace, IDevice device);
        Task StartDownloadAsync(IWorkspace workspace, DownloadDeviceInformation deviceInfo);
		IDevice GetDevice(DeviceInformation deviceInfo);
		void UpgradeFirmware(IWorkspace workspace, DeviceInformation deviceInfo);
		void ManageSensors(IWorkspace workspace);
		void ManageRecordingTemplates(IWorkspace workspace);
		RecordingTemplate ManageDeviceRecordingTemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, Func<string, string, bool> validateName);

		#region Device BERST Methods

		/// <summary>
		/// The callback is typed as object, so its delegate signature has to match what the device
		/// with that ID expects for the given id.
		/// </summary>
		void RegisterCallbackHandler(string deviceID, string id, object callbackDelegate);

		#endregion
	}
}
