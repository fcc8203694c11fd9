/*
 * Binds Cryptographer's Rijndael encryption and the Credentials key to a single fixed password, so
 * values produced here can be decrypted or confirmed only with that same password.
 */
namespace BraneRix.Cryptography
{
	public class LorvitorProductionCryptographer
	{
		public LorvitorProductionCryptographer ()
		{
		}

		public static string Decrypt (string text)
		{
			return Cryptographer.DecryptRijndael (text, "4b214e8b-58dd-4302-87d4-50590ce0a622");
		}

		public static string Encrypt (string text)
		{
			return Cryptographer.EncryptRijndael (text, "4b214e8b-58dd-4302-87d4-50590ce0a622");
		}

		public static Credentials NewCredentials ()
		{
			return new Credentials ("4b214e8b-58dd-4302-87d4-50590ce0a622");
		}
	}
}
