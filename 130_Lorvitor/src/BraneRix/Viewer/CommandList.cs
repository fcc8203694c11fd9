/*
 * Holds two untyped ArrayLists, one of captions and one of commands.
 */
namespace BraneRix.Viewer
{
	struct CommandList
	{
		public System.Collections.ArrayList Captions;
		public System.Collections.ArrayList Commands;
	}
}
