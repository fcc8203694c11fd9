/*
 * Two stroke weights for a line: regular or bold.
 */
namespace BraneRix.SignalSheets.Controls
{
    enum LineWeight
    {
        Regular,
        Bold
    }
}
