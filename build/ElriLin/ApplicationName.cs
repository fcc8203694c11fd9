// Written for this build: the one member of 086's Lorvitor.ComponentModel.Constants (086 Missing/Constants.cs) that
// ComponentModelUtilities, compiled into ElriLin, reads; that file's other members need Core's types.
namespace Lorvitor.ComponentModel.Constants
{
    public static class Application
    {
        public const string BareApplicationName = "Dalbevik";
    }
}
