/*
 * Telnet command with a timeout value of 5000. It counts a response as handled when the fixed
 * regular expression matches the response text with surrounding whitespace trimmed.
 */
using System;
using System.Text.RegularExpressions;
using BraneRix.DataEngine;
using static BraneRix.DataEngine.Network.Telnet;

internal sealed class TelnetPromptCommand : TelnetCommand
{
	// Methods
	public TelnetPromptCommand()
	{
		base.Command = StringTable.GetString(-1347876959);
		this.TimeOut = 5000;
	}

	public override bool Handled(string response)
	{
		Match match =Regex.Match(response.Trim(), StringTable.GetString(-1347876945));
		return match.Success;
	}
}
