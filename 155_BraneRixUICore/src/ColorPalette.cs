/*
 * Named colour sets that can be offered for picking colours.
 */
namespace BraneRix.UI.Core
{
    public enum ColorPalette
    {
        Default,
        BackgroundColors,
        DefaultSignalColors,
        OfficeColors,
    }
}
