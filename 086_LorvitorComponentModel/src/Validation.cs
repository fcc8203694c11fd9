using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Outcome of a check: valid, or not valid with a message. Written from its
	/// callers (command-line handlers, ArousalToolConfiguration.Validate, Either.ToValidation).
	/// </summary>
	public class Validation
	{
		private Validation(bool valid, string errorMessage)
		{
			Valid = valid;
			ErrorMessage = errorMessage;
		}

		public bool Valid { get; }

		/// <summary>Empty when valid.</summary>
		public string ErrorMessage { get; }

		public static Validation Success { get; } = new Validation(true, string.Empty);

		public static Validation Failure(string errorMessage) => new Validation(false, errorMessage);

		public static Validation Create(bool valid, string errorMessage) => valid ? Success : Failure(errorMessage);

		/// <summary>
		/// Checks <paramref name="valid"/> only when <paramref name="condition"/> holds; otherwise Success.
		/// </summary>
		public static Validation CreateIf(bool condition, bool valid, string errorMessage) =>
			condition ? Create(valid, errorMessage) : Success;
	}

	public static class ValidationExtensions
	{
		/// <summary>
		/// Valid when every item is; else the failures' messages joined by <paramref name="separator"/>.
		/// </summary>
		public static Validation ToValidation(this IEnumerable<Validation> validations, string separator)
		{
			var failures = validations.Where(v => !v.Valid).Select(v => v.ErrorMessage).ToList();
			return failures.Count == 0 ? Validation.Success : Validation.Failure(string.Join(separator, failures));
		}
	}
}
