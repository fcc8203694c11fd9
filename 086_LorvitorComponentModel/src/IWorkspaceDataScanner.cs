/*
 * Scanner that returns the scan results found under a given path as an array.
 */
namespace Lorvitor.ComponentModel
{
	public interface IWorkspaceDataScanner : IScanner
	{
		IScanResult[] ScanForData(string path);
	}
}
