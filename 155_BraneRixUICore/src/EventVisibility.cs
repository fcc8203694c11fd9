namespace Lorvitor.ComponentModel.Constants
{
    /// <summary>
    /// How wake-critical markers that start in wake are shown (the "EventVisibility" setting):
    /// Editable (the default the application reads), greyed out or hidden (the choices of 156's
    /// general settings page). Written for this build from its callers (155, 156).
    /// </summary>
    public enum EventVisibility
    {
        Editable,
        GrayedOut,
        Hidden
    }
}
