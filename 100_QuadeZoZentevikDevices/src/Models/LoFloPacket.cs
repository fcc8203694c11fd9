/*
 * Holds one assembled packet: its command, its raw bytes and its time stamp. Response classes read
 * their fields from Data by fixed index.
 */
using System;
using System.Collections.Generic;

namespace QuadeZo.ZentevikDevices.Models {
    public class LoFloPacket {
        private readonly DateTime timeStamp;
        private readonly LoFloConstants.Command command;
        private readonly IReadOnlyList<byte> data;

        public LoFloPacket(LoFloConstants.Command command, IReadOnlyList<byte> data, DateTime timeStamp) {
            this.command = command;
            this.data = data;
            this.timeStamp = timeStamp;
        }

        public DateTime TimeStamp => timeStamp;

        public LoFloConstants.Command Command => command;

        public IReadOnlyList<byte> Data => data;
    }
}
