/*
 * Static helpers send text through Cryptographer's Rijndael encrypt and decrypt calls and build
 * Credentials, all passing the same s.cc(103930307) value.
 */
using libx;
using Mono.Cryptography;

namespace BraneRix.Cryptography
{
	public class AppServiceCryptographer
	{
		public AppServiceCryptographer ()
		{
		}
		
		public static string Encrypt( string text )
		{
			return Cryptographer.EncryptRijndael(text, s.cc(103930307));
		}
		
		/// <summary>
		/// Takes the same s.cc argument as Encrypt, so the two stay paired.
		/// </summary>
		public static string Decrypt( string text )
		{
			return Cryptographer.DecryptRijndael(text, s.cc(103930307));
		}

		public static Credentials NewCredentials()
		{
			return new Credentials(s.cc(103930307));
		}
	}
}
