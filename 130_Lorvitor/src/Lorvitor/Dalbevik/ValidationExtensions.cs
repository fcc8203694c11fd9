using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Written from its callers: the command-line handlers return a finished Validation
	/// as the Task their Activate hands back.
	/// </summary>
	public static class ValidationExtensions
	{
		public static Task<Validation> AsTask(this Validation validation) => Task.FromResult(validation);
	}
}
