namespace Lorvitor.Dalbevik.Docking.Utility;

/// <summary>
/// Window message codes compared against incoming messages in docking controls.
/// </summary>
public struct WindowsMessages
{
    /// <summary>
    /// Hit test.
    /// </summary>
    public const int WM_NCHITTEST = 0x00000084;

    /// <summary>
    /// Keydown type message.
    /// </summary>
    public const int WM_KEYDOWN = 0x00000100;

    /// <summary>
    /// Keyup type message.
    /// </summary>
    public const int WM_KEYUP = 0x00000101;
}
