#region Using directives

using System;
using Mono.Cryptography;

#endregion

namespace BraneRix.Cryptography
{
    /// <summary>
    /// <para>Simple Asymmetric Cryptography</para>
    /// <para>Helper class to ensure all code is using the same asymmetric algorithm..</para>
    /// </summary>
    public static class SimpleAsymmetric
    {
        /// <summary>
        /// Encrypt or decrypt content using simple RSA.
        /// </summary>
        public static byte[] EncryptDecryptAsBytes(string content, SimpleAsymmetricKey key)
        {
            return Base16.FromString(EncryptDecrypt(content, key));
        }

        /// <summary>
        /// Encrypt or decrypt content using simple RSA. Padded to input with zeros.
        /// </summary>
        public static string EncryptDecryptAsPadded(string content, SimpleAsymmetricKey key)
        {
            return EncryptDecryptAsPadded(content, key.Exponent, key.Modulus);
        }

        /// <summary>
        /// Encrypt or decrypt content using simple RSA. Padded to input with zeros.
        /// </summary>
        public static string EncryptDecryptAsPadded(string content, string exponent, string modulus)
        {
            return EncryptDecrypt(content, exponent, modulus).PadLeft(content.Length, '0');
        }

        /// <summary>
        /// Encrypt or decrypt content using simple RSA.
        /// </summary>
        public static string EncryptDecrypt(string content, SimpleAsymmetricKey key)
        {
            return EncryptDecrypt(content, key.Exponent, key.Modulus);
        }

        /// <summary>
        /// Encrypt or decrypt content using simple RSA.
        /// </summary>
        public static string EncryptDecrypt(string content, string exponent, string modulus)
        {
            var exp = new BigInteger(exponent, 16);
            var mod = new BigInteger(modulus, 16);
            var data = new BigInteger(content, 16);
            var encryptedData = data.modPow(exp, mod);
            return encryptedData.ToHexString();
        }

        public static SimpleAsymmetricKeyPair GenerateKey(int bits)
        {
            string e, d, n;
            GenerateKey(bits, out e, out d, out n);
            return new SimpleAsymmetricKeyPair(e, d, n);
        }

        /// <summary>
        /// Generate A Private Key, Public Key pair for SimpleAsymmetric.
        /// </summary>
        /// <param name="bits">the number of bits in the key</param>
        /// <param name="e">the public key</param>
        /// <param name="d">the private key</param>
        /// <param name="n">the modulus</param>
        public static void GenerateKey(int bits, out string e, out string d, out string n)
        {
            BigInteger lcm, p, q;
            BigInteger phi;
            var random = new CryptoRandom();

            BigInteger.InitializePseudoPrimes(bits, out p, out q, out phi, out lcm);

            //generate the public (e) key
            BigInteger publicKey = phi.genCoPrime(bits, random);

            //generate the private (d) key
            BigInteger privateKey = publicKey.modInverse(phi);

            e = publicKey.ToHexString();
            d = privateKey.ToHexString();
            n = lcm.ToHexString();
        }

        /// <summary>A Random whose values come from the system's cryptographic generator.</summary>
        private sealed class CryptoRandom : Random
        {
            private readonly System.Security.Cryptography.RandomNumberGenerator _rng = System.Security.Cryptography.RandomNumberGenerator.Create();

            protected override double Sample()
            {
                byte[] buffer = new byte[8];
                _rng.GetBytes(buffer);
                return (BitConverter.ToUInt64(buffer, 0) >> 11) / (double)(1UL << 53);
            }

            public override int Next()
            {
                return (int)(Sample() * int.MaxValue);
            }

            public override void NextBytes(byte[] buffer)
            {
                _rng.GetBytes(buffer);
            }
        }
    }
}
