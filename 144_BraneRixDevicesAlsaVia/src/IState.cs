/*
 * Contract for a single state whose Run returns a bool.
 */
namespace BraneRix.Devices.AlsaVia
{
    public interface IState
    {
        bool Run();
    }
}
