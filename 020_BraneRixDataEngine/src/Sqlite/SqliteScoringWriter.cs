/*
 * Writes scoring keys, revisions and their markers into an IData store, either the main store or
 * its Temporary store. Each key is written first, and the id it returns tags every marker row for
 * that key along with a deleted flag. Temporary content is wiped and rewritten as a whole inside a
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Groups;

using AddRowInfoDelegate=Lorvitor.ComponentModel.AddRowInfoDelegate;

/*
 * AddRowInfoDelegate is defined as:

    public delegate void AddRowInfoDelegate(Record record);

 * It is passed in as the second parameter to Write methods on IData.
*/

namespace BraneRix.DataEngine.Sqlite
{
	public class SqliteScoringWriter : IScoringWriter
	{
		readonly IData _data;

		public SqliteScoringWriter(IData data)
		{
			_data=data;
		}

		bool WriteMarkersByAction(long scoringId,IFindResult markers,bool deleted,bool toTemporary)
		{
			int deletedValue=deleted?1:0;
			// Every marker row gets these two extra columns, which link it to its scoring key and
			// mark it as removed or kept.
			AddRowInfoDelegate addRowInfo=(Record record) => {
				record["key_id"]=scoringId;
				record["is_deleted"]=deletedValue;
			};
			IEnumerable<Marker> markersToWrite=markers.ToMarkers();
			// Returns true only when the write reports at least one stored row.
			return (toTemporary?_data.Temporary:_data).Write(markersToWrite,addRowInfo).Count>0;
		}

		bool InternalAdd(ScoringKey key,IMarkerContainer markers,bool toTemporary)
		{
			long keyID=(toTemporary?_data.Temporary:_data).Write(key);
			var foundMarkers=markers.Find(Period.Any,Period.Relation.Overlaps,Expression.All);
			var deletedMarkers=markers.Find(ScoreAction.Removed,Period.Any,Period.Relation.Overlaps,Expression.All);
			deletedMarkers.RemoveMatching(foundMarkers);
			bool deleted=WriteMarkersByAction(keyID,deletedMarkers,true,toTemporary);
			bool found=WriteMarkersByAction(keyID,foundMarkers,false,toTemporary);
			// Both writes have already run, so this is true when either one stored rows.
			return found | deleted;
		}

		public bool AddToTemporary(ScoringKey key,IMarkerContainer markers)
		{
			return InternalAdd(key,markers,true);
		}

		public void AddToTemporary(Dictionary<ScoringKey,IMarkerContainer> scoringKey2MarkerContainer,IRevisionContent revisionContent)
		{
			_data.ExecuteInTransaction(
				delegate {
					// All three temporary tables are cleared first, so afterwards the Temporary
					// store holds only this call's keys, markers and revision content.
					_data.Temporary.DeleteAll<ScoringKey>();
					_data.Temporary.DeleteAll<RevisionContent>();
					_data.Temporary.DeleteAll<Marker>();
					foreach(var mark in scoringKey2MarkerContainer)
					{
						InternalAdd(mark.Key,mark.Value,true);
					}

                    var dbSerializable = revisionContent as IDbSerializable;
                    // Revision content that does not implement IDbSerializable is skipped without
                    // error.
                    if (dbSerializable != null)
				        _data.Temporary.Write(dbSerializable);
				}
			);
		}

		public void ClearTemporary()
		{

			_data.ExecuteInTransaction(
				delegate {
					_data.Temporary.DeleteAll<ScoringKey>();
					_data.Temporary.DeleteAll<RevisionContent>();
					_data.Temporary.DeleteAll<Marker>();
				}
			);
		}

		public bool Add(IRevision revision)
		{
		    return _data.Write((IDbSerializable)revision) > 0;
		}

		public bool Add(ScoringKey key,IMarkerContainer markers)
		{
			return InternalAdd(key,markers,false);
		}

		public bool DeleteAll(string revisionName)
		{
			Revision[] revisions=_data.All<Revision>()
				.ConvertTo<Revision>()
				.Where(delegate(Revision rev) { return rev.Content.Name==revisionName; })
				.ToArray();

			foreach(var revision in revisions)
			{
				_data.Delete(revision);
			}

			// True when any revision's content name matched, whatever each Delete call did.
			return revisions.Any();
		}
		public void DisposeForTesting()
		{
			((IDisposable)_data)?.Dispose();
		}

	}
}
