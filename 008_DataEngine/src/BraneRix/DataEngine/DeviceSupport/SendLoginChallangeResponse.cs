/*
 * Builds the 32-byte payload of device command 8 as a SHA-256 digest of the challenge bytes, then
 * the ASCII user name if one is set, then the 8 bytes of Password in BitConverter's platform byte
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Lorvitor.ApplicationModel;
using BraneRix.ComponentModel;
using System.Security.Cryptography;

namespace BraneRix.DataEngine.DeviceSupport
{
	public class SendLoginChallangeResponse : DeviceCommand
	{
		private String m_Username;
		private UInt64 m_Password;
		private Byte[] m_Challenge;

		public SendLoginChallangeResponse()
		{
		}

		public String Username {
			get { return m_Username; }
			set { m_Username = value; }
		}

		public UInt64 Password {
			get { return m_Password; }
			set { m_Password = value; }
		}

		public Byte[] Challenge {
			get { return m_Challenge; }
			set { m_Challenge = value; }
		}

		public override Int32 Size
		{
			get { return 32; }
		}

		public override byte Command
		{
			get { return 8; }
		}

		protected override void OnCreateCommand(byte[] buffer)
		{
			using (SHA256 sha = SHA256.Create()) {
				var list = new List<Byte>();
				// Challenge must be set before the command is built, because a null array makes
				// AddRange throw.
				list.AddRange(this.Challenge);
				if(!String.IsNullOrEmpty(this.Username)) {
					list.AddRange(System.Text.Encoding.ASCII.GetBytes(this.Username));
				}
				list.AddRange(BitConverter.GetBytes(this.Password));
				Byte[] hash = sha.ComputeHash(list.ToArray());
				// SHA-256 yields 32 bytes, equal to Size, so the whole digest fills the buffer.
				Buffer.BlockCopy(hash, 0, buffer, 0, Math.Min(this.Size, hash.Length));
			}
		}
	}
}
