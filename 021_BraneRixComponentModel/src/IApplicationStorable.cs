/*
 * Contract with Initialize and Apply, each of which receives the IApplication to work with.
 */
namespace BraneRix.ComponentModel
{
    public interface IApplicationStorable
    {
        void Apply(IApplication application);
        void Initialize(IApplication application);
    }
}
