/*
 * Lists which part of a tab a hit test landed on, or None.
 */
namespace Lorvitor.Dalbevik.Docking;

public enum TabHitTest
{
    None,
    Content,
    CloseButton,
    Image,
    Title
}
