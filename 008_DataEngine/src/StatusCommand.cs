/*
 * Telnet command that sends a fixed string-table command with a timeout of 500.
 */
using static BraneRix.DataEngine.Network.Telnet;

internal sealed class StatusCommand : TelnetCommand
{
    public StatusCommand()
    {
        Command = StringTable.GetString(-1347878663);
        TimeOut = 500;
    }
}
