/*
 * Builds the 32-byte payload of device command 9 as a SHA-256 digest of the challenge followed by
 * the ASCII PIN; a null or empty PIN hashes the challenge alone.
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
	public class SendPinChallangeResponse : DeviceCommand
	{
		private String m_Pin;
		private Byte[] m_Challenge;

		public SendPinChallangeResponse()
		{
		}

		public String Pin {
			get { return m_Pin; }
			set { m_Pin = value; }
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
			get { return 9; }
		}

		protected override void OnCreateCommand(byte[] buffer)
		{
			using (SHA256 sha = SHA256.Create()) {
				var list = new List<Byte>();
				// Challenge must be set, because a null array makes AddRange throw.
				list.AddRange(this.Challenge);
				if(!String.IsNullOrEmpty(this.Pin)) {
					list.AddRange(System.Text.Encoding.ASCII.GetBytes(this.Pin));
				}
				Byte[] hash = sha.ComputeHash(list.ToArray());
				Buffer.BlockCopy(hash, 0, buffer, 0, Math.Min(this.Size, hash.Length));
			}
		}
	}
}
