/*
 * Builds a request frame as a byte list: a 0x1C lead byte, then address, packet type, parameter
 * block and index, each except the type offset by 32. Subclasses can call buildRawPacket and the
 * protected encoders, which turn 6-, 8- or 12-bit values into characters. PacketBytes, ByteCount,
 * GetPayloadBytes and ToByteString all read the current rawBytes list. The type-only and
 * parameterless constructors leave that list empty until a subclass fills it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeZo.ObtaVo.Models.Requests
{
	public class RequestPacket : ITrackitPacket, IComPacket, IDisposable
	{
		private System.Version _minimumRequiredVersion;

		public const int MAX_NAME_LENGTH = 20; // 20 bytes

		public static readonly int MIN_PACKET_LENGTH = 5;

		public string Name
		{
			get
			{
				// Pads then cuts the enum name, so shorter names gain trailing spaces and longer
				// ones are cut to exactly 20 characters.
				string s = PacketType.ToString().PadRight(MAX_NAME_LENGTH);
				return s.Substring(0, Math.Min(s.Length, MAX_NAME_LENGTH));
			}
		}

		public byte[] PacketBytes
		{
			// Returns a new array on each call, so changing it does not alter rawBytes.
			get { return rawBytes.ToArray(); }
		}

		public int ByteCount
		{
			get { return rawBytes.Count; }
		}

		public System.Version MinimumRequiredVersion
		{
			get { return _minimumRequiredVersion; }
			protected set { _minimumRequiredVersion = value; }
		}

		private ushort _address;

		public ushort Address
		{
			get { return _address; }
			private set
			{
				_address = value;
			}
		}

		private PacketTypeEnum _packetType = PacketTypeEnum.Unknown;
		public PacketTypeEnum PacketType
		{
			get { return _packetType; }
			set { _packetType = value; }
		}

		private PacketParamBlockEnum _paramBlock = PacketParamBlockEnum.Unknown;

		public PacketParamBlockEnum ParamBlock
		{
			get { return _paramBlock; }
			private set
			{
				_paramBlock = value;
			}
		}

		private byte _index;

		public byte Index
		{
			get { return _index; }
			private set
			{
				_index = value;
			}
		}

		private byte[] _data = new byte[1];
		public byte[] Data
		{
			get { return _data; }
			private set
			{
				_data = value;
			}
		}

		private string _description;

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		protected List<byte> rawBytes = new List<byte>();
		private readonly int longByteLogLimit;
		private bool disposed;

		public RequestPacket(PacketTypeEnum type)
		{
			PacketType = type;
		}

		public RequestPacket(ushort address, PacketTypeEnum type)
		{
			this.Address = address;
			PacketType = type;
			// Calls with PacketParamBlockEnum.Null and index 0, so the frame still has all six
			// header bytes.
			buildRawPacket(address, type, PacketParamBlockEnum.Null, 0);
		}

		public RequestPacket(ushort address, PacketTypeEnum type, PacketParamBlockEnum paramblock, byte index)
		{
			PacketType = type;
			buildRawPacket(address, type, paramblock, index);
		}

		public RequestPacket()
		{
		}

		protected void buildRawPacket(ushort address, PacketTypeEnum type, PacketParamBlockEnum paramblock, byte index)
		{
			// Replaces any earlier list, so a second call rebuilds the header from scratch rather
			// than appending.
			rawBytes = new List<byte>();
			rawBytes.Add((byte)(0x1C));
			// Sends bits 10 to 15 here and bits 0 to 5 below; for 0x0C05 that gives 3+32=35 and
			// 5+32=37.
			rawBytes.Add((byte)(((address >> 10) & 0x3F) + 32));
			rawBytes.Add((byte)(((address) & 0x3F) + 32));
			rawBytes.Add((byte)(type));
			rawBytes.Add((byte)((int)(paramblock) + 32));
			rawBytes.Add((byte)(index + 32));
		}

		protected byte[] encode6BitDataToSingleCharacterData(byte[] data)
		{
			byte[] outData = new byte[data.Length];
			for (int i = 0; i < data.Length; i++)
			{
				// Keeps only the low six bits, so 65 becomes 1+32=33; output stays within 32 to
				// 95.
				outData[i] = (byte)((data[i] & 0x3F) + 32);
			}
			return outData;
		}

		protected byte[] encode8BitDataToDoubleCharacterData(byte[] data)
		{
			byte[] outData = new byte[data.Length * 2];
			for (int i = 0; i < data.Length; i++)
			{
				// Each nibble plus 48 gives a character from 48 to 63; 0xAB becomes 58 and 59.
				outData[2 * i] = (byte)((((data[i] & 0xF0) >> 4) & 0x0F) + 48); //(hi nibble) 
				outData[2 * i + 1] = (byte)((data[i] & 0x0F) + 48); //(lo nibble)
			}
			return outData;
		}

		protected byte[] encode12BitDataToTripleCharacterData(int[] data)
		{
			byte[] outData = new byte[data.Length * 3];
			for(int i = 0; i < data.Length; i++)
			{
				// Only the low 12 bits of each int are used; 0x1F3 becomes 49, 63 and 51.
				outData[3 * i] = (byte)((((data[i] & 0xF00) >> 8) & 0x0F) + 48); //(hi nibble) 
				outData[3 * i + 1] = (byte)((((data[i] & 0x0F0) >> 4) & 0x0F) + 48); //(mid nibble)
				outData[3 * i + 2] = (byte)((data[i] & 0x00F) + 48); //(lo nibble)
			}
			return outData;
		}

		public virtual byte[] GetPayloadBytes()
		{
			// With 10 bytes the payload is the 3 bytes at indices 6 to 8; frames of 7 bytes or
			// fewer give an empty array.
			if (PacketBytes != null && PacketBytes.Length > 7)
			{
				byte[] payload = new byte[(PacketBytes.Length - 6 - 1)]; //remove checksum and start and end bytes
				Buffer.BlockCopy(PacketBytes, 6, payload, 0, payload.Length);
				return payload;
			}
			else
			{
				return new byte[0];
			}
		}

		public string ToByteString()
		{
			int length = longByteLogLimit;
			// Caps the dump at longByteLogLimit bytes, or at the whole packet when it is shorter.
			if (longByteLogLimit > PacketBytes.Length)
			{
				length = PacketBytes.Length;
			}

			return BitConverter.ToString(PacketBytes, 0, length);
		}

		#region IDisposable Support

		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing after the first.
			if (!disposed)
			{
				if (disposing)
				{
					rawBytes = null;
				}

				disposed = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(Boolean disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}

}
