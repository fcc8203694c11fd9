/*
 * Declares two enums whose members take implicit values counting up from zero.
 */
namespace BraneRix.SignalSheets.Core
{
    public enum EventHitPos
    {
        ResizeLeft,
        ResizeRight,
        ResizeTop,
        ResizeBottom,
        ResizeSE,
        Content,
        /// <summary>
        /// None comes last, with value 6, so a default EventHitPos is ResizeLeft rather than None.
        /// </summary>
        None
    }

    public enum MarkerViewType
    {
        Ribbon,
        Bar
    }
}
