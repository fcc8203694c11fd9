/*
 * Performs modular exponentiation on hex-encoded numbers as a single operation that both encrypts
 * and decrypts, and generates exponent and modulus strings for it. A call applies content to the
 * power exponent, modulo modulus; running the result again with the other exponent of a pair is
 * meant to recover the input. The keys are plain hex strings held by SimpleAsymmetricKey, and
 * SimpleAsymmetricKeyPair groups two of them that share a modulus. A cryptographic random source
 * drives generation.
 */
using System;

namespace BraneRix.Cryptography
{
	public static class SimpleAsymmetric
	{
		#region Functional Interface

		public static byte [] EncryptDecryptAsBytes(string content, SimpleAsymmetricKey key)
		{
			return Base16.FromString (EncryptDecrypt (content, key));
		}

		public static string EncryptDecryptAsPadded(string content, SimpleAsymmetricKey key)
		{
			return EncryptDecryptAsPadded (content, key.Exponent, key.Modulus);
		}

		public static string EncryptDecryptAsPadded(string content, string exponent, string modulus)
		{
			// Restores leading zeros lost in the numeric result, so input "00FF" that yields "FF"
			// comes back as "00FF".
			return EncryptDecrypt (content, exponent, modulus).PadLeft(content.Length, '0');
		}

		public static string EncryptDecrypt(string content, SimpleAsymmetricKey key)
		{
			return EncryptDecrypt (content, key.Exponent, key.Modulus);
		}

		public static string EncryptDecrypt(string content, string exponent, string modulus)
		{
			BigInteger eKey = new BigInteger (exponent, 16);
			BigInteger mod = new BigInteger (modulus, 16);
			
			BigInteger source = new BigInteger (content, 16);
			// Raises the number to the exponent power and reduces it modulo the modulus.
			BigInteger encrypted = source.modPow (eKey, mod);

			return encrypted.ToHexString();
		}

		public static SimpleAsymmetricKeyPair GenerateKey(int bits)
		{
			string e, d, n;
			GenerateKey(bits, out e, out d, out n);
			return new SimpleAsymmetricKeyPair(e, d, n);
		}

		public static void GenerateKey(int bits, out string e, out string d, out string n)
		{
			BigInteger rsa;
			Random random = new CryptoRandom();
			BigInteger p, q1, q2, hint;
			BigInteger.InitializePseudoPrimes(bits, out hint, out q1, out p, out q2);

			// Builds e from a value coprime to p, d from its inverse modulo p, and n from q2.
			rsa = p.genCoPrime(bits, random);
			BigInteger rsa2 = rsa.modInverse(p);

			e = rsa.ToHexString();
			d = rsa2.ToHexString();
			n = q2.ToHexString();
		}
	
		#endregion

		private sealed class CryptoRandom : Random
		{
			private readonly System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create();

			protected override double Sample()
			{
				byte[] buffer = new byte[8];
				rng.GetBytes(buffer);
				// Keeps the top 53 bits, the precision of a double, and divides by 2^53 to get a
				// value in [0, 1).
				return (BitConverter.ToUInt64(buffer, 0) >> 11) / (double)(1UL << 53);
			}

			public override int Next()
			{
				return Next(0, int.MaxValue);
			}

			public override int Next(int maxValue)
			{
				return Next(0, maxValue);
			}

			public override int Next(int minValue, int maxValue)
			{
				if (minValue > maxValue)
					throw new ArgumentOutOfRangeException("minValue");
				// Computed as a long so that a span such as int.MinValue to int.MaxValue (2^32 -
				// 1) does not overflow; because Sample stays below 1, the result lies in
				// [minValue, maxValue).
				long range = (long)maxValue - minValue;
				return (int)(minValue + (long)(Sample() * range));
			}

			public override double NextDouble()
			{
				return Sample();
			}

			public override void NextBytes(byte[] buffer)
			{
				rng.GetBytes(buffer);
			}
		}

	}

	public class SimpleAsymmetricKey
	{

		#region Construction

		public SimpleAsymmetricKey (string exponent, string modulus)
		{
			SetExponent (exponent);
			SetModulus (modulus);
		}

		#endregion

		#region Exponent

		private string exponent;

		public string Exponent {
			get { return exponent; }
		}

		private void SetExponent (string exponent)
		{
			this.exponent = exponent;
		}

		#endregion

		#region Modulus

		private string modulus;

		public string Modulus {
			get { return modulus; }
		}

		private void SetModulus (string modulus)
		{
			this.modulus = modulus;
		}

		#endregion
	}

	public class SimpleAsymmetricKeyPair
	{
		#region Construction

		public SimpleAsymmetricKeyPair (string e, string d, string n)
		{
			// The pair stores e as Private and d as Public, and both keys use the same modulus n.
			privateKey = new SimpleAsymmetricKey (e, n);
			publicKey = new SimpleAsymmetricKey (d, n);
		}

		#endregion

		#region Private Key

		private SimpleAsymmetricKey privateKey;

		public SimpleAsymmetricKey Private {
			get { return privateKey; }
		}

		#endregion

		#region Public Key

		private SimpleAsymmetricKey publicKey;

		public SimpleAsymmetricKey Public {
			get { return publicKey; }
		}

		#endregion
	}
}
