namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    /// <summary>
    /// Written from its caller: the names a device UI plugin
    /// registers its wizards under. Chosen: the names DeviceUIHandler calls them by ("AddNewDevice" when a
    /// device is added, "ManageDevice" when one is set up).
    /// </summary>
    public static class DeviceControlCallbackConstants
    {
        public const string WizardAddNew = "AddNewDevice";
        public const string WizardRun = "ManageDevice";
    }
}
