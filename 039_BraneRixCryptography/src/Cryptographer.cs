/*
 * Provides password-based Rijndael encryption of strings to Base64 text and back, plus a factory
 * for the byte-level provider interface. Both symmetric methods derive the key and IV from the
 * password in the same way, so text from EncryptRijndael decrypts only through DecryptRijndael
 * with an identical password. Strings are turned into bytes as UTF-16, matching the BytesToString
 * and StringToBytes helpers.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace BraneRix.Cryptography
{
	public class Cryptographer
	{
		#region Construction

		public Cryptographer ()
		{
		}

		#endregion

		#region Crypto Service Providers

		/// <summary>
		/// The XML key is loaded right away, so callers receive a provider that is ready to use.
		/// </summary>
		public static ICryptoServiceProvider CreateCryptoProvider(string xmlKeyContent)
		{
			ICryptoServiceProvider provider = new BraneRixCryptoServiceProvider();
			provider.FromXmlString(xmlKeyContent);
			return provider;
		}

		#endregion

		#region Public Interface

		public static string EncryptRijndael (string plainText, string password)
		{
			// An empty input maps to an empty output with no cipher work, and DecryptRijndael
			// mirrors this.
			if (plainText.Length == 0) {
				return string.Empty;
			}

			RijndaelManaged RijndaelCipher = new RijndaelManaged ();

			// The salt is the decimal text of the password length, so a 36-character password gets
			// the salt bytes of "36".
			byte [] passwordBytes = Encoding.ASCII.GetBytes (password.Length.ToString ());

			PasswordDeriveBytes SecretKey = new PasswordDeriveBytes (password, passwordBytes);

			// The first 32 derived bytes form the key and the next 16 form the IV; DecryptRijndael
			// must request them in this same order to get the same pair.
			ICryptoTransform encryptor =
				RijndaelCipher.CreateEncryptor (SecretKey.GetBytes (32),
				                                SecretKey.GetBytes (16));

			MemoryStream memoryStream = new MemoryStream ();

			using (memoryStream) {
				using (CryptoStream cryptoStream =
			 		new CryptoStream (memoryStream, encryptor, CryptoStreamMode.Write)) {
			 		
			 		byte [] plainBytes = Encoding.Unicode.GetBytes (plainText);
			 		cryptoStream.Write (plainBytes, 0, plainBytes.Length);
			 		// Writes the final padded block so that the buffer holds the complete
			 		// ciphertext before it is read.
			 		cryptoStream.FlushFinalBlock ();
			 		byte [] cipherBytes = memoryStream.ToArray ();
			 		string cipherText = Convert.ToBase64String (cipherBytes);

			 		return cipherText;
			 	}
			}
		}

		public static string DecryptRijndael (string encryptedText, string password)
		{
			if (encryptedText.Length == 0) {
				return string.Empty;
			}
			
			RijndaelManaged RijndaelCipher = new RijndaelManaged ();

			byte [] passwordBytes = Encoding.ASCII.GetBytes (password.Length.ToString ());

			PasswordDeriveBytes SecretKey = new PasswordDeriveBytes (password, passwordBytes);

			ICryptoTransform decryptor =
				RijndaelCipher.CreateDecryptor (SecretKey.GetBytes (32),
				                                SecretKey.GetBytes (16));

			byte [] cipherBytes = Convert.FromBase64String (encryptedText);

			MemoryStream memoryStream = new MemoryStream (cipherBytes);

			using (memoryStream) {
				using (CryptoStream cryptoStream =
			 		new CryptoStream (memoryStream, decryptor, CryptoStreamMode.Read)) {

			 		int cipherTextLength = cipherBytes.Length;
			 		// Padded ciphertext is never shorter than the plaintext, so a buffer sized to
			 		// the cipher bytes has room for the result.
			 		byte [] plainBytes = new byte [cipherTextLength];
			 		int decryptedByteCount = cryptoStream.Read (plainBytes, 0, plainBytes.Length);
			 		// Only the bytes the Read call reported are decoded, so unused buffer space
			 		// adds no characters.
			 		string plainText = Encoding.Unicode.GetString (plainBytes, 0, decryptedByteCount);
			 		return plainText;
			 	}
			}
		}

		public static string BytesToString (byte [] plainBytes)
		{
			return System.Text.Encoding.Unicode.GetString (plainBytes);
		}

		public static byte [] StringToBytes (string plainText)
		{
			return Encoding.Unicode.GetBytes (plainText);
		}

		#endregion
	}
}
