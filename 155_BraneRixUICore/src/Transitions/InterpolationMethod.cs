/*
 * Enumerates four interpolation methods, each pinned to an explicit int value 0–3.
 */
namespace Transitions
{
    public enum InterpolationMethod : int
    {
		Linear = 0,

        Accleration = 1,

        Deceleration = 2,

        EaseInEaseOut = 3

    }
}
