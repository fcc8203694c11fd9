/*
 * Telnet command that sends a Bluetooth address formatted into a command template and waits for a
 * reply.
 */
using System.Text;
using System.Text.RegularExpressions;
using static BraneRix.DataEngine.Network.Telnet;

internal sealed class BluetoothAddressCommand : TelnetCommand {
    public BluetoothAddressCommand(BraneRix.ComponentModel.BluetoothAddress address) {
        Command = string.Format(StringTable.GetString(-1347878800), address);
        TimeOut = 5000;
    }

    /// <summary>
    /// Returns true when either pattern matches, without telling success from failure.
    /// </summary>
    public override bool Handled(string txt) {
        Match fail = Regex.Match(txt, StringTable.GetString(-1347878785));
        Match pass = Regex.Match(txt, StringTable.GetString(-1347878817));
        return fail.Success || pass.Success;
    }
}
