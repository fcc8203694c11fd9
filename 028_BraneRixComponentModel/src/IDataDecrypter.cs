/*
 * Decrypter with an integer Method, a void DecryptData over a byte array, and Reset.
 */
namespace BraneRix.ComponentModel
{
    public interface IDataDecrypter
    {
        int Method { get; }

        void DecryptData(byte[] data);

        void Reset();
    }
}
