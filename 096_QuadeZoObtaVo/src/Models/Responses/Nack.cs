/*
 * NACK response holding three status bytes, each stored as the given byte minus 32.
 */
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class Nack : ResponsePacket
    {
        public const int BYTE_COUNT = 6;

        private readonly byte _status1;
        private readonly byte _status2;
        private readonly byte _status3;

        /// <summary>
        /// Leaves the status bytes zero and sets neither packet type nor description.
        /// </summary>
        public Nack()
        {
        }

        public Nack(byte status1, byte status2, byte status3) : base(PacketTypeEnum.NACK)
        {
            // The byte cast wraps below 32: 33 gives 1, but 31 gives 255.
            this._status1 = (byte)(status1 - 32);
            this._status2 = (byte)(status2 - 32);
            this._status3 = (byte)(status3 - 32);
            this.Description = nameof(Nack);

        }
        public byte Status1 => this._status1;

        public byte Status2 => this._status2;

        public byte Status3 => _status3;

    }
}
