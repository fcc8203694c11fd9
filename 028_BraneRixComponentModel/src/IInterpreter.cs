/*
 * Tests whether a definition string can be interpreted, and interprets it into an object.
 */
namespace BraneRix.ComponentModel
{
    public interface IInterpreter
    {
        bool CanInterpret(string definition);

        object Interpret(string definition);
    }
}
