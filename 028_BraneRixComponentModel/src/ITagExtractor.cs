using System;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/ITagExtractor.xmldoc' file='Type[@name="ITagExtractor"]/*'/>
	public interface ITagExtractor
	{
		/// <include path='Docs/ITagExtractor.xmldoc' file='Method[@name="PublicExtractTag"]/*'/>
		void ExtractTag(WriteEventData edge);
	}
}
