/*
 * Telnet command that sends a format string filled with the step code, with a timeout value of
 * 1000. A response counts as handled when it starts with a fixed prefix.
 */
using System;
using BraneRix.DataEngine;
using static BraneRix.DataEngine.Network.Telnet;

internal sealed class SelectChannelCommand : TelnetCommand
{
	// Methods
	public SelectChannelCommand(int stepCode)
	{
		base.Command = string.Format(StringTable.GetString(-1347876897), stepCode);
		this.TimeOut = 1000;
	}

	public override bool Handled(string response)
	{
		return response.StartsWith(StringTable.GetString(-1347876913));
	}
}
