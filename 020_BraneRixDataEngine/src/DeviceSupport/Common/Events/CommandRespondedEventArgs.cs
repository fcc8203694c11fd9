/*
 * Pairs a command packet with its result packet; both are set once in the constructor and are
 * read-only to other classes.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using BraneRix.DataEngine.DeviceSupport.Common.Packets;
    using System;

    public class CommandRespondedEventArgs : EventArgs
    {
        public CommandRespondedEventArgs(LorvitorPacketCommand command, LorvitorPacketCommandResult commandResult)
        {
            this.Command = command;
            this.CommandResult = commandResult;
        }

        public LorvitorPacketCommand Command { get; private set; }

        public LorvitorPacketCommandResult CommandResult { get; private set; }
    }
}
