/*
 * Length units a gain can be given in: cm, mm, inch or pixels.
 */
namespace BraneRix.ComponentModel
{
    public enum GainType
    {
        cm, mm, inch, pixels
    }
}
