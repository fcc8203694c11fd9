/*
 * Wraps the Cryptographer Rijndael calls and Credentials creation around a single fixed password,
 * so text encrypted here decrypts only with that same password.
 */
namespace BraneRix.Cryptography
{
	public class EVRALIXCryptographer
	{
		public EVRALIXCryptographer ()
		{
		}

		public static string Encrypt (string text)
		{
			return Cryptographer.EncryptRijndael (text, "009f406d-1bd0-442b-ba6d-7879d1c5c5a9");
		}

		public static string Decrypt (string text)
		{
			return Cryptographer.DecryptRijndael (text, "009f406d-1bd0-442b-ba6d-7879d1c5c5a9");
		}

		public static Credentials NewCredentials ()
		{
			return new Credentials ("009f406d-1bd0-442b-ba6d-7879d1c5c5a9");
		}
	}
}
