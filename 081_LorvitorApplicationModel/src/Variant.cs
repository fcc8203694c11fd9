/*
 * Three variants, with Unspecified as the default 0, then ROTW and US.
 */
namespace Lorvitor.ApplicationModel
{
    public enum Variant
    {
        Unspecified,
        ROTW,
        US
    }
}
