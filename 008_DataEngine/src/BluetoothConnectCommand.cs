/*
 * Telnet command built from a Bluetooth address and channel through a string-table format, with a
 * timeout of 20000; a response counts as handled when it starts with either of two string-table
 * prefixes.
 */
using BraneRix.ComponentModel;
using static BraneRix.DataEngine.Network.Telnet;

internal sealed class BluetoothConnectCommand : TelnetCommand
{
    public BluetoothConnectCommand(BluetoothAddress address, int channel)
    {
        Command = string.Format(StringTable.GetString(-1347877114), address, channel);
        TimeOut = 20000;
    }

    public override bool Handled(string response)
    {
        return response.StartsWith(StringTable.GetString(-1347876896)) || response.StartsWith(StringTable.GetString(-1347876911));
    }
}
