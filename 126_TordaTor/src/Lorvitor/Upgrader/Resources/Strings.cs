// The upgrader's string resources (Strings.resx beside this file: each name as its own text).
namespace Lorvitor.Upgrader.Resources
{
    /// <summary>
    /// Each property looks up the resource of its own name through one shared ResourceManager, so a
    /// new text needs both a Strings.resx entry and a property here. A name missing from the
    /// resources comes back as null from GetString.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// Stays null until the first lookup through ResourceManager, which creates the manager
        /// then and reuses it for every later property read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name must match the embedded resource's manifest name in this assembly. If it
        /// doesn't, every property below throws MissingManifestResourceException on first read.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Lorvitor.Upgrader.Resources.Strings", typeof(Strings).Assembly));

        /// <summary>
        /// Null by default, which makes every lookup use the current thread's CurrentUICulture.
        /// Setting it fixes one culture for all properties, and a name missing from that culture's
        /// satellite falls back to the neutral resources.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Nothing is cached per property: each read calls GetString again, so a change to Culture
        /// shows in the next read of any property.
        /// </summary>
        public static string ClickToOpenFolder => ResourceManager.GetString("ClickToOpenFolder", Culture);
        /// <summary>
        /// DatabaseUpgrader shows this text followed by a space and the failed task's label, both
        /// as a log entry and as the job's message.
        /// </summary>
        public static string CouldNotUpdate => ResourceManager.GetString("CouldNotUpdate", Culture);
        public static string CouldNotUpdateError => ResourceManager.GetString("CouldNotUpdateError", Culture);
        public static string CouldNotUpdateOrRollBack => ResourceManager.GetString("CouldNotUpdateOrRollBack", Culture);
        public static string DalbevikDetectedUpgrade => ResourceManager.GetString("DalbevikDetectedUpgrade", Culture);
        public static string FilesWillBeBackedUpTo => ResourceManager.GetString("FilesWillBeBackedUpTo", Culture);
        public static string Finish => ResourceManager.GetString("Finish", Culture);
        public static string InstallLanguagePack => ResourceManager.GetString("InstallLanguagePack", Culture);
        public static string LocalGlobalUserDetails => ResourceManager.GetString("LocalGlobalUserDetails", Culture);
        public static string LocalGlobalUserUpgrade => ResourceManager.GetString("LocalGlobalUserUpgrade", Culture);
        public static string LocalReportsDetails => ResourceManager.GetString("LocalReportsDetails", Culture);
        public static string LocalReportsUpgrade => ResourceManager.GetString("LocalReportsUpgrade", Culture);
        public static string LocalUserDbDetails => ResourceManager.GetString("LocalUserDbDetails", Culture);
        public static string LocalUserDbUpgrade => ResourceManager.GetString("LocalUserDbUpgrade", Culture);
        public static string LogBackUpOk => ResourceManager.GetString("LogBackUpOk", Culture);
        public static string LogBackingUpReports => ResourceManager.GetString("LogBackingUpReports", Culture);
        public static string LogClearingReports => ResourceManager.GetString("LogClearingReports", Culture);
        public static string LogCopyingReports => ResourceManager.GetString("LogCopyingReports", Culture);
        public static string LogNoReportsFound => ResourceManager.GetString("LogNoReportsFound", Culture);
        public static string LogRemovingOldFiles => ResourceManager.GetString("LogRemovingOldFiles", Culture);
        public static string LogRestoredNReports => ResourceManager.GetString("LogRestoredNReports", Culture);
        public static string LogRestoringReports => ResourceManager.GetString("LogRestoringReports", Culture);
        public static string LogUpgradeNotSuccessful => ResourceManager.GetString("LogUpgradeNotSuccessful", Culture);
        public static string LogUpgradeSuccessful => ResourceManager.GetString("LogUpgradeSuccessful", Culture);
        public static string RemoteGlobalUserUpgrade => ResourceManager.GetString("RemoteGlobalUserUpgrade", Culture);
        public static string RemoteReportsUpgrade => ResourceManager.GetString("RemoteReportsUpgrade", Culture);
        public static string RemoteUserDbUpgrade => ResourceManager.GetString("RemoteUserDbUpgrade", Culture);
        public static string Skip => ResourceManager.GetString("Skip", Culture);
        public static string SkipTheUpgrade => ResourceManager.GetString("SkipTheUpgrade", Culture);
        public static string Upgrade => ResourceManager.GetString("Upgrade", Culture);
        public static string UpgradeRequired => ResourceManager.GetString("UpgradeRequired", Culture);
    }
}
