/*
 * Issues a time-stamped seed and its encrypted signature, and accepts a seed back only if its
 * encryption matches under the same key and the seed is within 48 hours of now. The key is fixed
 * at construction, so the seed and signature of one instance always belong together.
 */
using System;

namespace BraneRix.Cryptography
{
	public class Credentials
	{
		#region Construction

		private string key;
		private DateTime timeStamp;

		internal Credentials (string key)
		{
			this.key = key;
			this.timeStamp = DateTime.Now;
		}

		#endregion

		#region Public Interface

		public string Seed {
			get { return timeStamp.ToString ("MM/dd/yy HH:mm:ss.fff"); }
		}

		public string Signature {
			// Recomputed on every read, but the key and IV come from the password alone, so the
			// same seed always gives the same signature.
			get { return Cryptographer.EncryptRijndael (this.Seed, this.key); }
		}

		#endregion

		public bool ConfirmSeed (string seed, string encryptedSeed)
		{
			bool bConfirmed = false;
			string decryptedSeed = Cryptographer.DecryptRijndael (encryptedSeed, key);

			// Decryption with the wrong key or corrupt Base64 throws rather than returning false.
			if (decryptedSeed.CompareTo (seed) == 0) {
				// Throws FormatException if the seed does not match the format produced by Seed.
				DateTime seedTime = DateTime.ParseExact (seed, "MM/dd/yy HH:mm:ss.fff", null);
				DateTime currentTime = DateTime.Now;
				// The absolute difference is taken, so seeds up to 48 hours in the future are
				// accepted too.
				TimeSpan timeDifference = (currentTime > seedTime) ? currentTime - seedTime : seedTime - currentTime;

				if (timeDifference.TotalHours <= 48) {
					bConfirmed = true;
				}
			}
			
			return bConfirmed;
		}
	}
}
