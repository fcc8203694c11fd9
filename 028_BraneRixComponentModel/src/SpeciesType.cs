/*
 * Subject species with fixed integer codes; Unknown is zero, so default is Unknown.
 */
namespace BraneRix.ComponentModel
{
    public enum SpeciesType
    {
        Unknown = 0,
        Human = 1,
        Rat = 2,
        Mouse = 3,
        Primate = 4,
        Canine = 5,
        Cat = 6,
        Rabbit = 7,
        Bird = 8,
        Other = 9
    }
}
