
/*
 * Output format choice: plain standard output or JSON.
 */
namespace Lorvitor.ComponentModel
{
	public enum OutputFormat
	{
		StdOut,
		Json
    }
}
