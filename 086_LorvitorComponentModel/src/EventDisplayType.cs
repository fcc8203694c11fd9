namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// The display type for an event
    /// </summary>
    public enum EventDisplayType
    {
        /// <summary>
        /// Paints a bar behind the singal
        /// </summary>
        Bar,

        /// <summary>
        /// Paints a box behind the singnal
        /// </summary>
        Box,

        /// <summary>
        /// Creates a note at the start of the event that is visible with a label
        /// </summary>
        Note,

        /// <summary>
        /// Creates a label with it's name at the start of the event
        /// </summary>
        Label,
        Ellipse, Auxiliary, Image, ExtendedLog, TextBookmark
    }
}
