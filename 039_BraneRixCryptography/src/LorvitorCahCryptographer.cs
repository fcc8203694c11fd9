/*
 * Applies one fixed password to Cryptographer's Rijndael methods and to new Credentials, so data
 * and signatures from this class match only each other.
 */
namespace BraneRix.Cryptography
{
	public class LorvitorCahCryptographer
	{
		public LorvitorCahCryptographer ()
		{
		}

		public static string Decrypt (string text)
		{
			return Cryptographer.DecryptRijndael (text, "78a14ef5-ba0c-474a-ae91-129772a91704");
		}

		public static string Encrypt (string text)
		{
			return Cryptographer.EncryptRijndael (text, "78a14ef5-ba0c-474a-ae91-129772a91704");
		}

		public static Credentials NewCredentials ()
		{
			return new Credentials ("78a14ef5-ba0c-474a-ae91-129772a91704");
		}
	}
}
