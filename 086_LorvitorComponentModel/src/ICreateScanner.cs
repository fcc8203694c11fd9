/*
 * Factory that creates an IScanner and exposes an associated file type.
 */
namespace Lorvitor.ComponentModel
{
    public interface ICreateScanner
    {
        IScanner CreateScanner();
        string FileType { get; }
    }
}
