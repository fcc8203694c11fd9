/*
 * Mirrors the Windows IFilter text-extraction types: chunk kinds and break types, the region and
 * property-spec structs, and the flags passed when a filter is initialised.
 */
using System;

namespace BraneRix.UI.Forms.Indexing
{
	/// <summary>
	/// Each value is a distinct bit, so chunk kinds can be combined.
	/// </summary>
	[Flags]
	public enum CHUNKSTATE
	{
		CHUNK_TEXT               = 1,
		CHUNK_VALUE              = 2,
		CHUNK_FILTER_OWNED_VALUE = 4 ,
	};

	/// <summary>
	/// Break values are plain ordinals, not combinable flags.
	/// </summary>
	public enum CHUNK_BREAKTYPE
	{
		CHUNK_NO_BREAK = 0 , 
		CHUNK_EOW      = 1 , 
		CHUNK_EOS      = 2 , 
		CHUNK_EOP      = 3 , 
		CHUNK_EOC      = 4 , 
	};

	public struct FILTERREGION
	{
		public uint idChunk;
		public uint cwcStart ;
		public uint cwcExtent ;
	}
	public struct FULLPROPSPEC
	{
		public Guid guidPropSet ;
		public PROPSPEC psProperty ;
	}



	/// <summary>
	/// Backed by uint so the bit flags fit an unsigned parameter; note the values are not listed in
	/// ascending order.
	/// </summary>
	[Flags]
	public enum IFILTER_INIT : uint
	{
		NONE                     = 0x00000000 , 
		CANON_PARAGRAPHS         = 0x00000001 , 
		HARD_LINE_BREAKS         = 0x00000002 , 
		CANON_HYPHENS            = 0x00000004 , 
		CANON_SPACES             = 0x00000008 , 
		APPLY_INDEX_ATTRIBUTES   = 0x00000010 , 
		APPLY_CRAWL_ATTRIBUTES   = 0x00000100 , 
		APPLY_OTHER_ATTRIBUTES   = 0x00000020 , 
		INDEXING_ONLY            = 0x00000040 , 
		SEARCH_LINKS             = 0x00000080 , 
		FILTER_OWNED_VALUE_OK    = 0x00000200 , 
	};
}
