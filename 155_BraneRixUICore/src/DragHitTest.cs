/*
 * Regions of a draggable element that a pointer position can hit, plus move and scale modes.
 */
namespace BraneRix.UI.Core
{
    public enum DragHitTest
    {
        None,
        InTitleBar,
        InContent,
        InCloseBox,
        InResizeSE,
        InResizeS,
        InResizeN,
        InResizeW,
        InResizeE,
        InText,
        Move, Title, Content, ScaleN, ScaleS, ScaleE, ScaleW, ScaleSE
    }
}
