// Written from its callers: the images asked of BraneRix.GDTInterface.Properties.Resources; Resources.resx beside
// this file gives each a blank placeholder image.
namespace BraneRix.GDTInterface.Properties
{
    /// <summary>
    /// Each image is looked up by a key equal to its property name, in a ResourceManager created on
    /// first use and kept for later calls.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name must match the name of the embedded resources in this class's assembly, or
        /// every lookup fails with MissingManifestResourceException.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("BraneRix.GDTInterface.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Each call asks the manager again rather than keeping the image. GetObject returns null
        /// for an unknown key, and the cast passes that null through. A stored object that is not a
        /// Bitmap throws InvalidCastException.
        /// </summary>
        internal static global::System.Drawing.Bitmap Add_Appointment_16_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Appointment_16_n_p");
        internal static global::System.Drawing.Bitmap Down_Folder_16_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Down_Folder_16_n_p");
        internal static global::System.Drawing.Bitmap User_Group_1_16_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("User_Group_1_16_n_p");
        internal static global::System.Drawing.Bitmap Delete_Database_Record_16_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Delete_Database_Record_16_n_p");
        internal static global::System.Drawing.Bitmap Refresh_Record_32_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Refresh_Record_32_n_p");
        internal static global::System.Drawing.Bitmap Options_1_32_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Options_1_32_n_p");
        internal static global::System.Drawing.Bitmap Up_Folder_32_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Up_Folder_32_n_p");
        internal static global::System.Drawing.Bitmap dataExchangeGroup => (global::System.Drawing.Bitmap)ResourceManager.GetObject("dataExchangeGroup");
        internal static global::System.Drawing.Bitmap ConnectToT3 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ConnectToT3");
    }
}
