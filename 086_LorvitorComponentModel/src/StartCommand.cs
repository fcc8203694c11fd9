/*
 * Like PullCommand, a separate SPPCommand type whose constructors only forward to the base.
 */
namespace Lorvitor.ComponentModel
{
    public class StartCommand : SPPCommand
    {
        public StartCommand() { }
        public StartCommand(string command, int delay) : base(command, delay)
        {
        }
    }
}
