/*
 * An ISignal that adds Initialize, which returns a bool, a settable property bag, and GetSignalID.
 */
namespace BraneRix.ComponentModel
{
    public interface IDerivedSignal : ISignal
    {
        bool Initialize();
        PropertyBag Properties { get; set; }
        string GetSignalID();
    }
}
