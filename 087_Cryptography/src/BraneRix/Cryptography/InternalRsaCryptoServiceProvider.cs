/*
 * Wraps an RSACryptoServiceProvider whose key is loaded from XML, offering MD5-based hash signing
 * and verification plus encryption and decryption. FromXmlString must run before any other method,
 * since it is the only place the provider is created. Encrypt splits input into chunks of at most
 * 58 bytes, encrypts each one separately and concatenates the ciphertexts.
 */
using System;

namespace BraneRix.Cryptography
{
    internal class InternalRsaCryptoServiceProvider : ICryptoServiceProvider
    {
        /// <summary>
        /// Null until FromXmlString runs; every other method dereferences it.
        /// </summary>
        private System.Security.Cryptography.RSACryptoServiceProvider _rsa;

        private static System.Collections.Generic.List<byte[]> NormalizeEncryptionInput(byte[] input)
        {
            var data = new System.Collections.Generic.List<byte[]>();

            var offset = 0;

            while (offset < input.Length)
            {
                // Each chunk holds at most 58 bytes, so 130 input bytes give chunks of 58, 58 and
                // 14, and empty input yields an empty list.
                var length = Math.Min(input.Length - offset, 58);
                var line = new byte[length];
                Array.Copy(input, offset, line, 0, length);

                data.Add(line);

                offset += length;
            }

            return data;
        }

        public void FromXmlString(string xml)
        {
            if (_rsa == null)
            {
                // Kept on later calls, so a second FromXmlString replaces the key in the same
                // provider.
                _rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
            }

            _rsa.FromXmlString(xml);
        }

        public bool VerifyHash(byte[] computedHash, byte[] signedHash)
        {
            return _rsa.VerifyHash(computedHash, "1.2.840.113549.2.5", signedHash); // MD5
        }

        public byte[] SignHash(byte[] hash)
        {
            return _rsa.SignHash(hash, "1.2.840.113549.2.5"); // MD5
        }

        // rsa encrypt each paragraph of 58 bytes.
        public byte[] Encrypt(byte[] contentBytes)
        {
            // encrypt data per paragraph <= 58
            var sources = NormalizeEncryptionInput(contentBytes);
            var values = new System.Collections.Generic.List<byte[]>();

            var encLength = 0;

            foreach (var bytes in sources)
            {
                // false selects PKCS#1 v1.5 padding, and each output block is as long as the key's
                // modulus whatever the chunk size.
                var result = _rsa.Encrypt(bytes, false);

                values.Add(result);

                encLength += result.Length;
            }

            var encryptedData = new byte[encLength];

            // Empty input leaves encLength at 0 and returns an empty array.
            if (encLength > 0)
            {
                // and then combine back.
                var offset = 0;

                foreach (var bytes in values)
                {
                    Array.Copy(bytes, 0, encryptedData, offset, bytes.Length);

                    offset += bytes.Length;
                }
            }

            return encryptedData;
        }

        public byte[] Decrypt(byte[] encrypted)
        {
            // Passes the whole buffer to a single decrypt call with PKCS#1 v1.5 padding.
            return _rsa.Decrypt(encrypted, false);
        }
    }
}
