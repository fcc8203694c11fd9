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

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Lorvitor.Language.Strings", typeof(Strings).Assembly));

        internal static string OkButtonLabel => ResourceManager.GetString(nameof(OkButtonLabel));
        internal static string CancelDialogButtonLabel => ResourceManager.GetString(nameof(CancelDialogButtonLabel));
        internal static string YesButtonLabel => ResourceManager.GetString(nameof(YesButtonLabel));
        internal static string NoButtonLabel => ResourceManager.GetString(nameof(NoButtonLabel));
        internal static string AbortButtonLabel => ResourceManager.GetString(nameof(AbortButtonLabel));
        internal static string RetryButtonLabel => ResourceManager.GetString(nameof(RetryButtonLabel));
        internal static string IgnoreButtonLabel => ResourceManager.GetString(nameof(IgnoreButtonLabel));
        internal static string QuitButtonLabel => ResourceManager.GetString(nameof(QuitButtonLabel));
        internal static string Details => ResourceManager.GetString(nameof(Details));
    }
}
