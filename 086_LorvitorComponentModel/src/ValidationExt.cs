using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Outcome of a check that carries an error value of its own type rather than a message (e.g. an
	/// error code with its text), written from its caller, the /arousaltool task.
	/// </summary>
	public class Validation<T>
	{
		private Validation(bool valid, T errorResult)
		{
			Valid = valid;
			ErrorResult = errorResult;
		}

		public bool Valid { get; }

		/// <summary>The error value; default when valid.</summary>
		public T ErrorResult { get; }

		public static Validation<T> Success() => new Validation<T>(true, default(T));

		public static Validation<T> Failure(T errorResult) => new Validation<T>(false, errorResult);

		public static Validation<T> Create(bool valid, T errorResult) => valid ? Success() : Failure(errorResult);
	}

	public static class ValidationExt
	{
		/// <summary>
		/// Valid when every item is; else the error values of all failing items, in order.
		/// </summary>
		public static Validation<List<T>> ToValidation<T>(IEnumerable<Validation<T>> validations)
		{
			var failures = validations.Where(v => !v.Valid).Select(v => v.ErrorResult).ToList();
			return failures.Count == 0 ? Validation<List<T>>.Success() : Validation<List<T>>.Failure(failures);
		}
	}
}
