/*
 * Wraps one marker container under a scoring key and stamps each added marker's copy with that
 * key. Add and Remove report true even when nothing changed. Modify is a Remove followed by an
 * Add, so the new marker goes through the same duplicate check. Removal skips markers whose
 * scoring key has the Film type, and Clear raises Cleared after emptying the container. Close,
 * PrepareForAnalysis and CleanupAfterAnalysis do nothing here and are virtual so subclasses can
 * override them.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ScoringEngine.Core
{
	public class Scoring : IScoring
	{
		public DateTime DateCreated
		{
			get { return _key.DateCreated; }
		}

		public ScoringKey Key
		{
			get { return _key; }
		}

		public Scoring(IMarkerContainer markers, ScoringKey key)
		{
			_markers = markers;
            // Keeps its own clone of the key, and that clone is the instance stamped onto each
            // stored marker.
            _key = (ScoringKey)key.Clone();
        }
		
		private Marker FindMatch(Marker marker)
		{
			// Searches only overlapping markers with the same key, then requires CompareTo to
			// return 0 for an exact match.
			IFindResult result = _markers.Find(marker.Period, Period.Relation.Overlaps, marker.Key);
			return MatchMarker(marker, result.ToMarkers());
		}

        private static Marker MatchMarker(Marker marker, IEnumerable<Marker> results)
        {
            return results.FirstOrDefault(result => marker.CompareTo(result) == 0);
        }

		public virtual bool Add(Marker marker)
		{
		    InternalAdd(marker);
            return true; // Add marker returns false if the marker already exists. However, this is not an actual error, so we return true
		}

	    protected Marker InternalAdd(Marker marker)
	    {
            if (marker == null)
            {
                throw new ArgumentNullException("marker");
            }

            // If the marker is already stored, this returns null and adds nothing. Otherwise a
            // copy, not the caller's object, is stamped with this key and stored, and that copy is
            // returned.
            Marker stored = FindMatch(marker);
            if (stored != null)
            {
                return null;
            }

            Marker clone = marker.Copy();
            clone.Properties.ScoringKey = _key;
            _markers.Add(clone);
	        return clone;
	    }

		#region ISignalEditor implementation

		public event EventHandler Cleared;
		public event EventHandler FailedToClear;

        public virtual bool Remove(Marker marker)
        {
            InternalRemove(marker);
            return true; // returns false if the marker is already not existing - However, this is not an actual error, so return true
        }

	    protected void InternalRemove(Marker marker)
	    {
            // Markers without a scoring key are removed; only those whose key type is Film are
            // kept.
            if (marker.Properties.ScoringKey != null && marker.Properties.ScoringKey.Type == ScoringType.Film)
	            return; // Do not remove films

            _markers.Remove(marker, true);
	    }

	    public void Remove(TypeName type)
		{
            // Routes through the virtual Remove, so overrides and the Film rule apply to each
            // marker found.
            foreach (Marker marker in _markers.Find(Period.Any, Period.Relation.Overlaps, type).ToMarkers())
			{
				Remove(marker);
			}
		}

		public void Remove(IEnumerable<TypeName> types)
		{
			foreach (TypeName type in types)
			{
				Remove(type);
			}
		}

		public virtual void Clear()
		{
			_markers.Clear();
			if (Cleared != null)
			{
				Cleared(this, new EventArgs());
			}
		}
		
		public virtual bool Modify(Marker markerBeforeModification, Marker markerAfterModification)
		{
			Remove(markerBeforeModification);
			Add(markerAfterModification);
			return true;
		}

		#endregion
        
        protected readonly IMarkerContainer _markers;
        private readonly ScoringKey _key;

		public virtual void Close()
		{
			// nop
		}

		public virtual void PrepareForAnalysis(AnalysisProtocolMetadata analysisInfo, Expression expression)
		{
			// nop
		}

		public virtual void CleanupAfterAnalysis()
		{
			// nop
		}
	}
}
