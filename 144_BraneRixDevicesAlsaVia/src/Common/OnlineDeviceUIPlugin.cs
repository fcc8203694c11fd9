/*
 * A base device UI plugin that maps named callbacks under its DeviceID to static or instance
 * handlers. StartRecording and ManageDevice return empty page arrays, and AddNewDevice returns a
 * single configuration page. RecordingTemplate opens a modal template wizard and returns the
 * edited template only on OK. StartImpedanceCheck starts the check and then blocks on a
 * SleepHeadForm, whose close button stops the check. The plugin reports ByID caps, shows serial
 * numbers, and describes a device by one "SN" entry.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.Devices.AlsaVia.A1;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia.Common
{
	public abstract class OnlineDeviceUIPlugin : DeviceUIPlugin
	{
		public override DeviceUICaps Caps
		{
			get { return DeviceUICaps.ByID; }
		}

		public override bool DisplaySerialNumber
		{
			get { return true; }
		}

		private static UserControl[] StartRecording(IWorkspace workspace, DeviceInformation deviceInfo)
		{
			return new UserControl[0];
		}

		private static RecordingTemplate CreateRecordingTemplate(IWorkspace workspace, string deviceid, RecordingTemplate template, Func<string, string, bool> validateName)
		{
			// Without a workspace no dialog is shown, and the caller gets the same null as a
			// cancel.
			if (workspace == null)
				return null;
			
			using (var form = new LorvitorPSGRecordingTemplateWizard(workspace, template, deviceid, false, validateName))
			{
				// The as-cast gives null when the service is absent or is not a window, and the
				// dialog then has no owner.
				var owner = workspace.GetService(typeof (IWin32Window)) as IWin32Window;
				// The using block disposes the wizard after its template has been read.
				return form.ShowDialog(owner) == DialogResult.OK ? form.RecordingTemplate : null;
			}
		}

		private static void StartImpedanceCheck(IWorkspace workspace, IDevice device)
		{
			// A device that does not implement IImpedanceCheckDevice is ignored and no form
			// appears.
			var impedanceChecker = device as IImpedanceCheckDevice;
			if (impedanceChecker != null)
			{
				impedanceChecker.StartImpedanceCheck();
				var form = new SleepHeadForm(device, workspace);
				var service = (IAppService) workspace.GetService(typeof (IAppService));
				form.StartPosition = FormStartPosition.CenterScreen;
				// This blocks until the form's close button, which stops the check, so
				// StartImpedanceCheck and StopImpedanceCheck come in pairs for each call.
				form.ShowDialog(service.MainForm);
				form.Dispose();
			}
		}

		// ReSharper disable once UnusedMethodReturnValue.Local
		private UserControl[] OnAddNewA1(IWorkspace workspace, DeviceInformation deviceInfo)
		{
			return new UserControl[] { new LorvitorA1ConfigurationPage(deviceInfo, workspace) };
		}

		// ReSharper disable once UnusedParameter.Local
		// ReSharper disable once UnusedMethodReturnValue.Local
		private UserControl[] ManageDevice(IWorkspace workspace, DeviceInformation deviceInfo)
		{
			return new UserControl[0];
		}

		public override void RegisterUIHandlers(IDeviceUIHandler handler)
		{
			// Each name is bound through a delegate type that fixes the handler's signature, so a
			// handler must match DeviceUIWizard, DeviceUITemplate or DeviceUIBasic.
			handler.RegisterCallbackHandler(DeviceID, "StartRecording", new DeviceUIWizard(StartRecording));
			handler.RegisterCallbackHandler(DeviceID, "RecordingTemplate", new DeviceUITemplate(CreateRecordingTemplate));
			handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIWizard(ManageDevice));
			handler.RegisterCallbackHandler(DeviceID, "StartImpedanceCheck", new DeviceUIBasic(StartImpedanceCheck));
			handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(OnAddNewA1));
		}

		public override List<DeviceDescription> DeviceDescriptions(DeviceInformation deviceInformation)
		{
			return new List<DeviceDescription>() { new DeviceDescription() { Description = "SN", Value = deviceInformation.Serial } };
		}
	}
}
