/*
 * Contract for a keyed provider whose key FromXmlString loads before any signing, verifying,
 * encrypting or decrypting.
 */
namespace BraneRix.Cryptography
{
    public interface ICryptoServiceProvider
    {
        void FromXmlString(string xml);

        byte[] SignHash(byte[] hash);

        bool VerifyHash(byte[] computedHash, byte[] signedHash);

        byte[] Encrypt(byte[] contentBytes);

        byte[] Decrypt(byte[] encrypted);
    }
}
