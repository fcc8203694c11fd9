namespace Lorvitor.ComponentModel.Constants
{
    /// <summary>
    /// How wake-critical markers that start in wake are shown (the "EventVisibility" setting):
    /// Editable (the default the application reads), greyed out or hidden (the choices of the general settings page).
    /// </summary>
    public enum EventVisibility
    {
        Editable,
        GrayedOut,
        Hidden
    }
}
