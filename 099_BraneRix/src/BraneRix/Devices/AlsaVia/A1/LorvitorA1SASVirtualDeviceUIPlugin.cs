/*
 * Supplies the UI side of a virtual Lorvitor A1 SAS device. Every image size comes from one bitmap
 * resource, the capabilities are generic and firmware upgrade is switched off. RegisterUIHandlers
 * ties the "CreateRecordingTemplate" callback name to DeviceID, so the host can later call
 * CreateRecordingTemplate. That method runs a wizard dialog and returns the edited template, or
 * null.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using System;
using System.Drawing;

namespace BraneRix.Devices.AlsaVia.A1
{
    /// <summary>
    /// Provides the UI functionality for the Lorvitor SAS family of devices.
    /// </summary>
    public class LorvitorA1SASVirtualDeviceUIPlugin : DeviceUIPlugin
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the LorvitorA1SASVirtualDeviceUIPlugin class.
        /// </summary>
        public LorvitorA1SASVirtualDeviceUIPlugin() {}

        #endregion

        #region DeviceUIPlugin

        /// <summary>
        /// All three sizes call the same GetBitmap, so each returns the same resource image
        /// whatever size is asked for.
        /// </summary>
        public override Image LargerImage => ResourceStrings.GetBitmap();
        public override Image LargeImage => ResourceStrings.GetBitmap();
        public override Image SmallImage => ResourceStrings.GetBitmap();
        /// <summary>
        /// Equals the ID of LorvitorA1SASVirtualDevicePlugin, which links this UI plugin to that
        /// device plugin.
        /// </summary>
        public override string DeviceID => "QuadeZo.LorvitorA1SASVirtual";
        public override DeviceUICaps Caps => DeviceUICaps.Generic;
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo) => false;
        public override void UpgradeFirmware( IWorkspace workspace, IDevice device ) {}

        public override void RegisterUIHandlers( IDeviceUIHandler handler )
        {
            // The callback is registered under this device ID plus the name
            // "CreateRecordingTemplate".
            handler.RegisterCallbackHandler( DeviceID, "CreateRecordingTemplate", new DeviceUITemplate( CreateRecordingTemplate ) );
        }

        private RecordingTemplate CreateRecordingTemplate( IWorkspace workspace, string modelName, RecordingTemplate template, Func<string,string,bool> validateCallback )
        {
            // With no workspace there is no owner window and no wizard, so null signals that no
            // template was made.
            if ( workspace == null )
                return null;

            LorvitorA1SASRecordingTemplateWizard wizard = new LorvitorA1SASRecordingTemplateWizard( workspace, template, false, validateCallback );
            try
            {
                // If the workspace has no window service, the cast gives null and the dialog opens
                // without an owner. Only OK yields the template; any other result returns null.
                return wizard.ShowDialog( workspace.GetService( typeof( System.Windows.Forms.IWin32Window ) ) as System.Windows.Forms.IWin32Window ) == System.Windows.Forms.DialogResult.OK ? wizard.RecordingTemplate : null;
            }
            finally
            {
                // The wizard is disposed even if ShowDialog throws, and only after its template
                // has been read.
                wizard.Dispose();
            }
        }

        #endregion

        public override string ID => "QuadeZo.LorvitorA1SASVirtual.DeviceUI";
        public override string Name => Strings.LorvitorA1;
    }

}
