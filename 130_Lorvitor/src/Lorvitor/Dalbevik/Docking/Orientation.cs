namespace Lorvitor.Dalbevik.Docking;

/// <summary>
/// Direction used for laying out docking content.
/// </summary>
public enum Orientation
{
    /// <summary>
    /// Specifies a vertical direction.
    /// </summary>
    Vertical,
    /// <summary>
    /// Specifies a horizontal direction.
    /// </summary>
    Horizontal
}
