using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Written for this build (in no part): the command-line handlers return a finished Validation
	/// as the Task their Activate hands back.
	/// </summary>
	public static class ValidationExtensions
	{
		public static Task<Validation> AsTask(this Validation validation) => Task.FromResult(validation);
	}
}
