/*
 * Two Telnet commands with a fixed command text and timeout: one formats its argument into a table
 * template, with timeout 500, and the other uses a fixed text, with timeout 2000.
 */
using static BraneRix.DataEngine.Network.Telnet;

internal sealed class FormattedTelnetCommand : TelnetCommand
{
    public FormattedTelnetCommand(string argument)
    {
        this.Command = string.Format(StringTable.GetString(-1347878873), argument);
        this.TimeOut = 500;
    }
}

internal sealed class TelnetDefaultCommand : TelnetCommand
{
    public TelnetDefaultCommand()
    {
        this.Command = StringTable.GetString(-1347878897);
        this.TimeOut = 2000;
    }
}
