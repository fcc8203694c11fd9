namespace BraneRix.SignalProcessing
{
    /// <summary>
    /// Looks up a control's localised message by control id and message number; no translations came
    /// with the part, so the given default text is the message.
    /// </summary>
    internal static class StringHelper
    {
        internal static string GetString(int ctrlId, int id, string defaultText) => defaultText;
    }

    /// <summary>Control id of <see cref="Maths"/>' messages for <see cref="StringHelper"/>.</summary>
    internal static class Maths_D
    {
        internal const int CtrlId = 0;
    }
}
