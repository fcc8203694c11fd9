namespace Lorvitor.SystemUI
{
    /// <summary>Facts of the system the program runs on, as the dialogs ask for them.</summary>
    internal static class SystemEnvironment
    {
        public static string NewLine { get { return System.Environment.NewLine; } }
    }
}
