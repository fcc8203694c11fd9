/*
 * Gives SPPCommand a distinct type with no added members; both constructors only pass command and
 * delay to the base.
 */
namespace Lorvitor.ComponentModel
{
    // Lorvitor.ComponentModel.PullCommand
    public class PullCommand : SPPCommand
    {
        public PullCommand() { }
        public PullCommand(string command, int delay) : base(command, delay)
        {

        }
    }
}
