/*
 * A loader with a single parameterless Load method that returns nothing.
 */
namespace BraneRix.ComponentModel
{
    public interface ILegacyLoader
    {
        void Load();
    }
}
