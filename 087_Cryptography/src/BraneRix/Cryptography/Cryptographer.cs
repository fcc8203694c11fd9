/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV derived from a password, and
 * builds a crypto provider from XML key content. EncryptRijndael and DecryptRijndael must derive
 * identical key material. Both build the salt from the password length and draw 32 key bytes, then
 * 16 IV bytes, in the same order. As a result, text round-trips only with the same password.
 * Strings become bytes as UTF-16 on both sides, the same encoding that BytesToString and
 * StringToBytes use.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BraneRix.Cryptography
{
    public class Cryptographer
    {
        /// <summary>
        /// Any exception thrown by FromXmlString reaches the caller, since nothing here catches it.
        /// </summary>
        public static ICryptoServiceProvider CreateCryptoProvider(string xmlKeyContent)
        {
            ICryptoServiceProvider customRsa = new InternalRsaCryptoServiceProvider();
            customRsa.FromXmlString(xmlKeyContent);
            return customRsa;
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="plainText">要进行加密的字符串</param>
        /// <param name="password">密钥</param>
        /// <returns>加密后的字符串</returns>
        public static string EncryptRijndael(string plainText, string password)
        {
            // Empty input short-circuits to an empty string, and DecryptRijndael maps empty input
            // back to empty.
            if (plainText.Length == 0)
                return string.Empty;

            //RijndaelManaged object used to encrypt the data.
            RijndaelManaged rijndaelKey = new RijndaelManaged();

            // The salt is the ASCII digits of the password length: "secret" has length 6, so the
            // salt is the single byte for "6".
            byte[] salt = Encoding.ASCII.GetBytes(password.Length.ToString());
            PasswordDeriveBytes secretKey = new PasswordDeriveBytes(password, salt);
            // Successive GetBytes calls continue one derived stream, so the first 32 bytes form a
            // 256-bit key and the next 16 form the IV. DecryptRijndael must request them in this
            // same order.
            ICryptoTransform encryptor = rijndaelKey.CreateEncryptor(secretKey.GetBytes(32), secretKey.GetBytes(16));

            using (MemoryStream memoryFile = new MemoryStream())
            using (CryptoStream encryptStream = new CryptoStream(memoryFile
                , encryptor, CryptoStreamMode.Write))
            {
                // UTF-16 gives two bytes per character, so 5 characters make 10 bytes, padded to
                // one 16-byte block.
                byte[] plainBytes = Encoding.Unicode.GetBytes(plainText);

                //Writes the encrypted data to the CryptoStream
                encryptStream.Write(plainBytes, 0, plainBytes.Length);
                //Indicates the end of the stream
                encryptStream.FlushFinalBlock();

                // Convert the MemoryStream to a byte array.
                byte[] encryptedData = memoryFile.ToArray();
                string encryptedText = Convert.ToBase64String(encryptedData);
                return encryptedText;
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="encryptedText">要解密的字符串</param>
        /// <param name="password">密钥</param>
        /// <returns>解密后的字符串</returns>
        public static string DecryptRijndael(string encryptedText, string password)
        {
            // Non-Base64 input makes Convert.FromBase64String throw further down.
            if (encryptedText.Length == 0)
                return string.Empty;

            //RijndaelManaged object used to decrypt the data.
            RijndaelManaged rijndaelKey = new RijndaelManaged();

            byte[] salt = Encoding.ASCII.GetBytes(password.Length.ToString());
            PasswordDeriveBytes secretKey = new PasswordDeriveBytes(password, salt);
            ICryptoTransform decryptor = rijndaelKey.CreateDecryptor(secretKey.GetBytes(32), secretKey.GetBytes(16));

            //First convert the base64 string to a byte array.
            byte[] encryptedData = Convert.FromBase64String(encryptedText);

            using (MemoryStream memoryDecrypt = new MemoryStream(encryptedData))
            using (CryptoStream encryptStream = new CryptoStream(memoryDecrypt
                    , decryptor, CryptoStreamMode.Read))
            {
                // The ciphertext length is at least the plaintext length, since padding only adds
                // bytes, so this buffer can hold the result.
                byte[] plainBytes = new byte[encryptedData.Length];
                int byteCount = encryptStream.Read(plainBytes, 0, plainBytes.Length);
                // Decoding stops at byteCount, so the unused tail of the buffer, where the padding
                // was, is not read as text.
                string plainText = Encoding.Unicode.GetString(plainBytes, 0, byteCount);
                return plainText;
            }
        }

        /// <summary>
        /// 转换
        /// </summary>
        public static string BytesToString(byte[] plainBytes)
        {
            return Encoding.Unicode.GetString(plainBytes);
        }

        /// <summary>
        /// 转换
        /// </summary>
        public static byte[] StringToBytes(string plainText)
        {
            return Encoding.Unicode.GetBytes(plainText);
        }
    }
}
