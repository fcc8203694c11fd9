/*
 * Telnet command that completes after a header reply announcing an item count and then that many
 * item replies.
 */
using System;
using System.Text;
using static BraneRix.DataEngine.Network.Telnet;

internal sealed class CountedResponseCommand : TelnetCommand {
    private int expectedCount;
    private int receivedCount;

    public CountedResponseCommand() {
        Command = StringTable.GetString(-1347876987);
        TimeOut = 2000;

        ExpectedCount(0);
        ReceivedCount(0);
    }

    public int ExpectedCount() {
        return expectedCount;
    }

    public void ExpectedCount(int value) {
        expectedCount = value;
    }

    public int ReceivedCount() {
        return receivedCount;
    }

    public void ReceivedCount(int value) {
        receivedCount = value;
    }

    /// <summary>
    /// A reply must start with the command prefix and carry an integer second token. Exactly two
    /// tokens, e.g. prefix 3, set the expected total. Longer replies each count as one item, and
    /// with a total of 3 the third such reply returns true. An item that arrives before any header
    /// completes at once, since the expected count is still 0.
    /// </summary>
    public override bool Handled(string txt) {
        if (txt.StartsWith(StringTable.GetString(-1347876987))) {
            char[] delimiters = new char[] { ' ' };
            string[] s = txt.Split(delimiters);

            if (s.Length < 2) {
                return false;
            }

            int count;

            if (!int.TryParse(s[1], out count)) {
                return false;
            }

            if (s.Length == 2) {
                ExpectedCount(count);
            }
            else {
                ReceivedCount(ReceivedCount() + 1);

                if (ReceivedCount() >= ExpectedCount()) {
                    return true;
                }
            }
        }

        return false;
    }
}
