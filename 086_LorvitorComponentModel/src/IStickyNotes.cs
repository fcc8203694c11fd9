/*
 * Sticky-note store queried as markers. It is initialized asynchronously from a recording data
 * wrapper; after that, markers are set or removed one at a time and written out with Save.
 */
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
	public interface IStickyNotes : IMarkerQuery, IClearable, IFinder
	{
		bool IsEmpty { get; }
		Task Initialize(IRecordingDataWrapper dataWrapper);
		bool Set(Marker marker);
		bool Remove(Marker marker);
		void Save();
	}

}
