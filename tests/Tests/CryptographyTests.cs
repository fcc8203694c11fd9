/*
 * Round-trip checks of three cryptography helpers. The first is password-based symmetric
 * encryption. The second is a vendor credential whose signature confirms only its own seed. The
 * third is a generated key pair, where either key undoes what the other did through one shared
 * method.
 */
using System.Security.Cryptography;
using BraneRix.Cryptography;
using Xunit;

namespace Tests
{
    public class CryptographyTests
    {
        [Fact]
        public void Rijndael_round_trips_and_a_wrong_password_does_not_give_the_text_back()
        {
            // A long text, one sentence with accented and CJK characters repeated 300 times, so
            // the encryption spans many blocks and the multibyte characters must survive.
            string text = string.Concat(System.Linq.Enumerable.Repeat("Patient 42: ÄÖÜ – 睡眠. ", 300));
            string encrypted = Cryptographer.EncryptRijndael(text, "secret-1");

            Assert.NotEqual(text, encrypted);
            Assert.Equal(text, Cryptographer.DecryptRijndael(encrypted, "secret-1"));
            string wrong = null;
            // A wrong password may throw while decrypting or may return other text. If it throws,
            // wrong stays null, which still differs from the text.
            try { wrong = Cryptographer.DecryptRijndael(encrypted, "secret-2"); }
            catch (CryptographicException) { }
            Assert.NotEqual(text, wrong);
        }

        [Fact]
        public void Vendor_credentials_sign_a_seed_that_they_confirm()
        {
            var credentials = EVRALIXCryptographer.NewCredentials();
            Assert.True(credentials.ConfirmSeed(credentials.Seed, credentials.Signature));
            // The same signature offered with any other seed string must be rejected.
            Assert.False(credentials.ConfirmSeed("01/01/20 00:00:00.000", credentials.Signature));
        }

        [Fact]
        public void SimpleAsymmetric_decrypts_with_one_key_what_the_other_of_a_generated_pair_encrypted()
        {
            // A fresh pair with a 256-sized key is generated on each run.
            SimpleAsymmetricKeyPair pair = SimpleAsymmetric.GenerateKey(256);
            const string content = "1234567890ABCDEF";

            // Encrypts with the private key; the same method given the public key reverses it.
            string encrypted = SimpleAsymmetric.EncryptDecrypt(content, pair.Private);

            Assert.NotEqual(content, encrypted);
            Assert.Equal(content, SimpleAsymmetric.EncryptDecrypt(encrypted, pair.Public));
        }
    }
}
