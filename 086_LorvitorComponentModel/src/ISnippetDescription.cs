namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Describes a stored text snippet. Content is raw bytes, so readers decode it themselves as
	/// UTF-8 with CRLF line breaks.
	/// </summary>
	public interface ISnippetDescription
	{
		string Name { get; set; }

		/// <summary>
		/// Used to group related organize certain snippets in user interface. This fields can be left empty. 
		/// </summary>
		string Category { get; set; }

		byte[] Content { get; }		// utf-8, crlf lines

		/// <summary>
		/// True of False to define if it is considered a global or local snippet.
		/// </summary>
		bool IsGlobal { get; }

		/// <summary>
		/// True of False to define if it is considered a interpretation snippet.
		/// </summary>
		bool IsInterpretation { get; }
	}
}
