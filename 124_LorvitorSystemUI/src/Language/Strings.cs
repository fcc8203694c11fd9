/*
 * Gives the dialog button labels and the details caption as strings from the assembly's embedded
 * resources. One ResourceManager is created on first use and then kept. Each property looks up the
 * resource whose name matches the property, for the current UI culture.
 */
using System.Resources;

namespace Lorvitor.Language
{
    /// <summary>
    /// The dialog strings of Lorvitor.SystemUI, read from Strings.resx (embedded as
    /// Lorvitor.Language.Strings.resources).
    /// </summary>
    internal static class Strings
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The first read creates the manager and stores it in the field, and later reads
                // reuse that one.
                return 
                    _resourceManager ?? (_resourceManager = new ResourceManager("Lorvitor.Language.Strings", typeof(Strings).Assembly));
            }
        }

        /// <summary>
        /// ResourceManager.GetString returns null when no resource of that name exists, so each of
        /// these properties can be null.
        /// </summary>
        internal static string OkButtonLabel { get { return ResourceManager.GetString(nameof(OkButtonLabel)); } }
        internal static string CancelDialogButtonLabel { get { return ResourceManager.GetString(nameof(CancelDialogButtonLabel)); } }
        internal static string YesButtonLabel { get { return ResourceManager.GetString(nameof(YesButtonLabel)); } }
        internal static string NoButtonLabel { get { return ResourceManager.GetString(nameof(NoButtonLabel)); } }
        internal static string AbortButtonLabel { get { return ResourceManager.GetString(nameof(AbortButtonLabel)); } }
        internal static string RetryButtonLabel { get { return ResourceManager.GetString(nameof(RetryButtonLabel)); } }
        internal static string IgnoreButtonLabel { get { return ResourceManager.GetString(nameof(IgnoreButtonLabel)); } }
        internal static string QuitButtonLabel { get { return ResourceManager.GetString(nameof(QuitButtonLabel)); } }
        internal static string Details { get { return ResourceManager.GetString(nameof(Details)); } }
    }
}
