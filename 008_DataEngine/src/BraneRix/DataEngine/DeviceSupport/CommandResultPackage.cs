/*
 * Exposes a three-byte command reply: byte 0 is the command code, byte 1 the key and byte 2 the
 * result, each read from Payload on every access.
 */
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class CommandResultPackage : DataPackage
    {
        public CommandResultPackage()
        {
        }

        public byte Command
        {
            get
            {
                return this.Payload[0];
            }
        }

        public byte Key
        {
            get
            {
                return this.Payload[1];
            }
        }

        public byte Result
        {
            get
            {
                return this.Payload[2];
            }
        }

        public override string ToString()
        {
            return string.Format("Command {0}, KEY: {1} ,Result: {2}", this.Command, this.Key, this.Result);
        }

        /// <summary>
        /// Static factory returning this subtype as a DataPackage; it hides the base CreatePackage
        /// of the same name.
        /// </summary>
        public static DataPackage CreatePackage()
        {
            return new CommandResultPackage();
        }
    }
}
