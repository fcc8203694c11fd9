/*
 * Lets data report its storage method: Unknown or ScaledShorts.
 */
namespace Garrezo.WaveformFile
{
    public enum DataStorageMethod { Unknown = 0, ScaledShorts = 1 };

    public interface IDataStorageInfo
    {
        DataStorageMethod Method { get; }
    }
}
