/*
 * Holds one received package as its checksum, packet type, size and raw payload, and gives
 * subclasses a helper to pull null-padded UTF-8 text out of the payload. Subclasses read fixed
 * byte positions of Payload, which must be set before any of their properties is used.
 */
using System;
using BraneRix.ComponentModel;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class DataPackage
    {
        private ushort m_checksum;
        private byte m_packetType;
        private ushort m_size;
        private byte[] m_payload;

        public DataPackage()
        {
        }

        public ushort Checksum
        {
            get
            {
                return this.m_checksum;
            }
            set
            {
                this.m_checksum = value;
            }
        }

        public byte PacketType
        {
            get
            {
                return this.m_packetType;
            }
            set
            {
                this.m_packetType = value;
            }
        }

        public ushort Size
        {
            get
            {
                return this.m_size;
            }
            set
            {
                this.m_size = value;
            }
        }

        public byte[] Payload
        {
            get
            {
                return this.m_payload;
            }
            set
            {
                this.m_payload = value;
            }
        }

        public override string ToString()
        {
            return string.Format("PakcetType: {0}, Size: {1}", (object)this.PacketType, (object)this.Size);
        }

        /// <summary>
        /// Base factory. Each subclass hides it with one returning its own type.
        /// </summary>
        public static DataPackage CreatePackage()
        {
            return new DataPackage();
        }

        /// <summary>
        /// Decodes size bytes at offset as UTF-8, strips '\0' from both ends with Trim, then cuts
        /// at the first remaining '\0'. For example, bytes 'm','V',0,'x' give "mV". An offset or
        /// size outside Payload throws ArgumentOutOfRangeException.
        /// </summary>
        protected string GetString(int offset, int size)
        {
            string str = this.Encoding.GetString(this.Payload, offset, size).Trim(new char[1]);
            int length = str.IndexOf('\0');
            if (length > 0)
                str = str.Remove(length);
            return str;
        }

        protected Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }
    }
}
