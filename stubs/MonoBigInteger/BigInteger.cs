// Stand-in for the "Mono.Cryptography" / "libx" BigInteger (a custom big-integer class, not served
// as a package) used by BraneRix.Cryptography.SimpleAsymmetric. It is a thin working
// wrapper over System.Numerics.BigInteger with only the members the code calls.
using System;
using System.Security.Cryptography;
using Num = System.Numerics.BigInteger;

namespace Mono.Cryptography
{
    /// <summary>
    /// Wraps a System.Numerics value that never changes after construction: the radix constructor
    /// folds digits in from the left, modInverse runs the extended Euclidean algorithm, and
    /// genCoPrime draws from the caller's Random until a value above 1 shares no factor with this
    /// one. InitializePseudoPrimes instead draws two distinct primes from RandomNumberGenerator,
    /// forcing each candidate's top and lowest bits and testing it by trial division below 1000,
    /// else by 40 Miller–Rabin rounds.
    /// </summary>
    public class BigInteger
    {
        private readonly Num value;

        private BigInteger(Num value) { this.value = value; }

        /// <summary>Parses <paramref name="text"/> written in base <paramref name="radix"/> (2..36).</summary>
        public BigInteger(string text, int radix)
        {
            Num result = Num.Zero;
            foreach (char c in text.Trim())
            {
                int digit = char.IsDigit(c) ? c - '0' : char.ToUpperInvariant(c) - 'A' + 10;
                if (digit < 0 || digit >= radix) throw new ArithmeticException("Invalid string in constructor.");
                result = result * radix + digit;
            }
            value = result;
        }

        public BigInteger modPow(BigInteger exp, BigInteger n) => new BigInteger(Num.ModPow(value, exp.value, n.value));

        /// <summary>The inverse of this modulo <paramref name="modulus"/>; throws when there is none.</summary>
        public BigInteger modInverse(BigInteger modulus)
        {
            Num r0 = modulus.value, r1 = ((value % r0) + r0) % r0, t0 = 0, t1 = 1;
            while (!r1.IsZero)
            {
                Num q = r0 / r1;
                (r0, r1) = (r1, r0 - q * r1);
                (t0, t1) = (t1, t0 - q * t1);
            }
            if (!r0.IsOne) throw new ArithmeticException("No inverse!");
            return new BigInteger(((t0 % modulus.value) + modulus.value) % modulus.value);
        }

        /// <summary>A random number of <paramref name="bits"/> bits that is co-prime to this.</summary>
        public BigInteger genCoPrime(int bits, Random rand)
        {
            while (true)
            {
                Num candidate = RandomBits(bits, b => rand.NextBytes(b));
                if (candidate > 1 && Num.GreatestCommonDivisor(candidate, value).IsOne) return new BigInteger(candidate);
            }
        }

        /// <summary>Two random primes p, q of bits/2 bits each, phi = (p-1)(q-1) and the modulus n = p*q.</summary>
        public static void InitializePseudoPrimes(int bits, out BigInteger p, out BigInteger q, out BigInteger phi, out BigInteger n)
        {
            Num a = RandomPrime(bits / 2), b;
            do { b = RandomPrime(bits - bits / 2); } while (b == a);
            p = new BigInteger(a);
            q = new BigInteger(b);
            phi = new BigInteger((a - 1) * (b - 1));
            n = new BigInteger(a * b);
        }

        public string ToHexString()
        {
            string hex = value.ToString("X").TrimStart('0');
            return hex.Length == 0 ? "0" : hex;
        }

        public override string ToString() => value.ToString();

        private static Num RandomBits(int bits, Action<byte[]> fill)
        {
            var bytes = new byte[(bits + 7) / 8 + 1];
            fill(bytes);
            bytes[bytes.Length - 1] = 0;
            int extra = (bytes.Length - 1) * 8 - bits;
            bytes[bytes.Length - 2] &= (byte)(0xFF >> extra);
            bytes[bytes.Length - 2] |= (byte)(0x80 >> extra);
            return new Num(bytes);
        }

        private static Num RandomPrime(int bits)
        {
            using (var rng = RandomNumberGenerator.Create())
            {
                while (true)
                {
                    Num candidate = RandomBits(bits, rng.GetBytes) | 1;
                    if (IsProbablePrime(candidate, rng)) return candidate;
                }
            }
        }

        private static bool IsProbablePrime(Num n, RandomNumberGenerator rng)
        {
            if (n < 1000)
            {
                if (n < 2) return false;
                for (int f = 2; f * f <= (int)n; f++) if ((int)n % f == 0) return false;
                return true;
            }
            if (n.IsEven) return false;
            Num d = n - 1;
            int s = 0;
            while (d.IsEven) { d /= 2; s++; }
            var bytes = new byte[n.ToByteArray().Length];
            for (int round = 0; round < 40; round++)
            {
                Num a;
                do { rng.GetBytes(bytes); bytes[bytes.Length - 1] = 0; a = new Num(bytes); } while (a < 2 || a >= n - 2);
                Num x = Num.ModPow(a, d, n);
                if (x.IsOne || x == n - 1) continue;
                bool composite = true;
                for (int r = 1; r < s && composite; r++)
                {
                    x = Num.ModPow(x, 2, n);
                    if (x == n - 1) composite = false;
                }
                if (composite) return false;
            }
            return true;
        }
    }
}
