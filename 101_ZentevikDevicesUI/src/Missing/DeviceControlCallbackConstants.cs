namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    /// <summary>
    /// Written for this build from its caller (101's LoFloDeviceUIPlugin; in no part): the names a device UI plugin
    /// registers its wizards under. Chosen: the names 140's DeviceUIHandler calls them by ("AddNewDevice" when a
    /// device is added, "ManageDevice" when one is set up).
    /// </summary>
    public static class DeviceControlCallbackConstants
    {
        public const string WizardAddNew = "AddNewDevice";
        public const string WizardRun = "ManageDevice";
    }
}
