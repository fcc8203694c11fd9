/*
 * Declares the UI operations for devices: selecting, editing and adding devices, driving
 * recording, calibration, impedance checks and downloads, and opening managers for sensors,
 * templates and preferences. Every method except the two callback-handler calls takes the
 * IWorkspace it acts on. Start and stop calls come in pairs for each activity. The alias here
 * makes RecordingTemplate refer to the template type from another namespace.
 */
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
#region Namespaces

using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface providing methods for locating, reading and supplying device resources
    /// </summary>
    public interface IDeviceUIHandler
    {
        IDevice AskUserToSelectDevice(IWorkspace workspace);
        void AskUserToEditDevice(IWorkspace workspace, IDevice device);
        void EjectDevice(IWorkspace workspace);

        void PrepareRecording(IWorkspace workspace, IDevice device);
        /// <summary>
        /// The silent flag is passed with each start and stop call, not kept as state on the
        /// handler.
        /// </summary>
        void StartRecording(IWorkspace workspace, IDevice device, bool silent);
        void StopRecording(IWorkspace workspace, IDevice device, bool silent);
        /// <summary>
        /// AddNewDevice takes a device id string, while AddNewDeviceDirect takes an IDevice that
        /// already exists.
        /// </summary>
        void AddNewDevice(IWorkspace workspace, string deviceId);
        void AddNewDeviceDirect(IWorkspace workspace, IDevice device);
        void StartCalibration(IWorkspace workspace, IDevice device);
        void StopCalibration(IWorkspace workspace, IDevice device);

        void StartImpedanceCheck(IWorkspace workspace, IDevice device);
        void StopImpedanceCheck( IWorkspace workspace, IDevice device );

        void StartDownload( IWorkspace workspace, IDevice device );
        void StopDownload( IWorkspace workspace, IDevice device );
        
        void ManageDevice(IWorkspace workspace, IDevice device);

        void UpgradeFirmware(IWorkspace workspace, IDevice iDevice);

        void ManageSensors(IWorkspace workspace);

        void ManageRecordingTemplates(IWorkspace workspace);
        void ManageDevicePreferences(IWorkspace workspace);

        /// <summary>
        /// Takes the current template and a validator that receives two strings and returns bool,
        /// and hands back a RecordingTemplate.
        /// </summary>
        RecordingTemplate ManageDeviceRecordingTemplate(IWorkspace workspace, string deviceID, 
                                                        RecordingTemplate template, Func<string, string, bool> validateName);

        /// <summary>
        /// Callback handlers are stored and fetched as plain object, keyed by device id and a
        /// second id, so the caller must cast the result back to the delegate type it registered.
        /// </summary>
        object GetCallbackHandler( string deviceID, string id );
        void RegisterCallbackHandler( string deviceID, string id, object callbackDelegate );
    }
}
