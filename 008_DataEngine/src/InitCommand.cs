/*
 * Telnet command that sends a fixed initialization string with a timeout value of 500.
 */
using System.Net.NetworkInformation;
using System.Text;
using BraneRix.DataEngine;

internal sealed class InitCommand : BraneRix.DataEngine.Network.Telnet.TelnetCommand
{
	// Methods
	public InitCommand()
	{
		base.Command = StringTable.GetString(-1347878697);
		this.TimeOut = 500;
	}
}
