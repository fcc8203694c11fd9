/*
 * Holds a set of markers spread across chronologically keyed maps, each a linked list of
 * MarkerNode values, and provides lookups, set operations and in-place edits over them. Count, the
 * indexer and enumeration all walk the maps in their stored order and then each map's nodes, so a
 * position is global across maps. MergeAdjacent, RemoveIf, TransformIf and RemoveMatching change
 * nodes in place. GetOverlapping builds a new instance over a fresh ChronologicalMaps. Several
 * methods cast an IMarkerResults argument to MarkerResults to reach its maps, so callers must pass
 * that concrete type. Static helpers test or prune markers against an IPerspective's Identify and
 * Verify results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
   ///<summary>Provides methods for handling a reference collection of marker instances.</summary>
   public class MarkerResults : IMarkerResults
   {
      #region private variables
      /// <summary>
      /// Backing store used by every member; the internal constructor adopts the given instance by
      /// reference, so its creator and this object share the same maps.
      /// </summary>
      private ChronologicalMaps maps;

      /// <summary>
      /// Extra test on a marker and a candidate hit whose periods already overlap; OverlappingFind
      /// keeps the hit only when this returns true.
      /// </summary>
      private delegate bool MarkerPairCompare(Marker marker, Marker hit);
      #endregion
      #region constructors
      public MarkerResults(IEnumerable<Marker> markers)
      {
         maps = new ChronologicalMaps();
         foreach (Marker marker in markers)
         {
            maps.Add(marker);
         }
      }

      internal MarkerResults(ChronologicalMaps maps)
      {
         this.maps = maps;
      }

      public MarkerResults() : this(new ChronologicalMaps()){}
      #endregion
      #region properties
      public Marker First
      {
         get
         {
            // Null when there are no maps; otherwise the first node of the first map.
            return maps.First != null ? maps.First.First.Value : null;
         }
      }

      public Marker Last
      {
         get
         {
            // Mirror of First: the last node of the last map, or null with no maps.
            return maps.Last != null ? maps.Last.Last.Value : null;
         }
      }

      /// <summary>
      /// Locates the map holding the global index by summing map counts. For example, with maps of
      /// 3 and 4 markers, index 5 skips the first map (0+3 is not above 5), then 3+4 &gt; 5 selects
      /// element 2 of the second map. An index at or past Count leaves marker null.
      /// </summary>
      public Marker this[int index]
      {
         get
         {
            Marker marker = null;
            int mapStartIndex = 0;
            foreach (ChronologicalMap map in maps)
            {
               if (mapStartIndex + map.Count > index)
               {
                  marker = map[index - mapStartIndex];
                  break;
               }
               mapStartIndex += map.Count;
            }
            return marker;
         }
      }

      /// <summary>
      /// Recomputed on every call by summing each map's count, so it costs a pass over all maps.
      /// </summary>
      public int Count
      {
         get
         {
            int count = 0;
            foreach (ChronologicalMap map in maps)
            {
               count += map.Count;
            }
            return count;
         }
      }

      public MarkerKey[] Keys
      {
         get { return maps.Keys; }
      }
      #endregion
      public void Clear()
      {
         maps.Clear();
      }

      public bool Contains(Marker marker)
      {
         return maps.Contains(marker);
      }

      public void MergeAdjacent()
      {
         MergeAdjacent(false);
      }

      public void MergeAdjacent(bool ignoreType)
      {
         MergeAdjacent(TypeName.Empty, ignoreType);
      }

      public void MergeAdjacent(TypeName superType)
      {
         MergeAdjacent(superType, false);
      }

      /// <summary>
      /// Runs the per-map merge over the maps in index order with one dictionary shared across
      /// them, so a marker can merge into the last remembered marker at the same location from an
      /// earlier map; maps emptied by merging are then dropped.
      /// </summary>
      private void MergeAdjacent(TypeName superType, bool ignoreType)
      {
         int stackIndex;
         Dictionary<string, MarkerNode> dictionary = new Dictionary<string, MarkerNode>();

         // Indices is read into an array once, before a loop that may call RemoveAt.
         int[] indices = maps.Indices;

         for (int i = 0; i < indices.Length; i++)
         {
            stackIndex = indices[i];

            MergeAdjacent(superType, ignoreType, maps[stackIndex].First, dictionary);

            if (maps[stackIndex].Count == 0)
            {
               maps.RemoveAt(stackIndex);
            }
         }
      }

      /// <summary>
      /// For markers passing the type filter (an empty type lets all through), the dictionary
      /// remembers a copy of the last kept node per location string. A later marker at that
      /// location is removed, and its period handed to the remembered node, when the types match
      /// (or ignoreType is set) and the periods relate by Overlaps; otherwise it becomes the
      /// remembered node.
      /// </summary>
      private static void MergeAdjacent(TypeName type, bool ignoreType, MarkerNode node, Dictionary<string, MarkerNode> dictionary)
      {

         MarkerNode next = node;
         while (next != null)
         {
            bool isAdjacent = true;
            Marker current = next.Value;
            bool typeMatch = (type.IsEmpty || ((string)type).CompareTo((string)current.Key.Type.Name) == 0);
            if (typeMatch)
            {
               if (!dictionary.ContainsKey(current.Key.Location.ToString()))
               {
                  dictionary.Add(current.Key.Location.ToString(), next.Copy());
               }
               else
               {
                  MarkerNode previousNode = dictionary[current.Key.Location.ToString()];
                  bool adjacent = (ignoreType || IsVerifiedAdjacentMarker(current, previousNode.Value))
                     && current.Period.IsRelatedTo(previousNode.Value.Period, Period.Relation.Overlaps);
                  if (adjacent)
                  {
                     // Remove returns the following node, so isAdjacent is cleared to keep the
                     // advance at the loop's end from skipping a node.
                     next = next.Remove();
                     previousNode.SetPeriod(current.Period);
                     isAdjacent = false;
                  }
                  else
                  {
                     dictionary[current.Key.Location.ToString()] = next.Copy();
                  }
               }
            }

            if (isAdjacent) next = next.Next;
         }
      }
      /// <summary>
      /// Type identity is decided by MarkerType's own CompareTo.
      /// </summary>
      private static bool IsVerifiedAdjacentMarker(Marker marker, Marker previous)
      {
         return marker.Key.Type.CompareTo(previous.Key.Type) == 0;
      }

      /// <summary>
      /// Scans maps from the highest index down and each map from its last node back. It returns
      /// the first marker whose type equals the parsed markerType and whose period ends at or
      /// before to, or null when none does.
      /// </summary>
      public Marker FindLast(DateTime to, string markerType)
      {
         Marker marker = null;
         int[] keys = maps.Indices;
         for (int i = keys.Length - 1; i >= 0; i--)
         {
            for (MarkerNode node = maps[keys[i]].Last; node != null; node = node.Previous)
            {
               if (node.Value.Key.Type.CompareTo(MarkerType.Parse(markerType)) == 0 && node.Value.Period.To <= to)
               {
                  marker = node.Value;
                  break;
               }
            }
            if (marker != null) break;
         }
         return marker;
      }

      public Periods ToPeriods()
      {
         Periods periods = new Periods();

         AddTo(ref periods);

         return periods;
      }

      public Periods ToPeriods(Period enclosing)
      {
         Periods periods = new Periods(enclosing);

         AddTo(ref periods);

         return periods;
      }

      /// <summary>
      /// Keeps every overlapping pair, since the comparison always returns true.
      /// </summary>
      public IMarkerResults GetOverlapping(IMarkerResults results)
      {
         IMarkerResults comparison = results;
         return OverlappingFind(comparison, (MarkerPairCompare)delegate { return true; });
      }

      /// <summary>
      /// Like GetOverlapping, but also requires equal type names.
      /// </summary>
      public IMarkerResults GetOverlappingOfSameType(IMarkerResults results)
      {
         IMarkerResults comparison = results;
         return OverlappingFind(comparison, (MarkerPairCompare)delegate(Marker marker, Marker hit)
            {
               return marker.Key.Type.Name == hit.Key.Type.Name;
            });
      }

      public void RemoveMatching(Marker marker)
      {
         maps.Remove(marker);
      }

      /// <summary>
      /// Only keys present in both collections are processed; comparison must be a MarkerResults.
      /// </summary>
      public void RemoveMatching(IMarkerResults comparison)
      {
         MarkerResults results = (MarkerResults)comparison;
         foreach (int key in results.maps.Indices)
         {
            // The map for each shared key is looked up in maps, and then the markers it has
            // in common with comparison are removed from it.
            ChronologicalMap map = Array.IndexOf(maps.Indices, key) >= 0 ? maps[key] : null;
            if (map != null)
            {
               Remove(results.maps[key], map);
            }
         }
      }

      /// <summary>
      /// Iterates the collection with fewer markers (the argument when counts tie). For each marker
      /// it scans the other collection's maps whose keys lie between the keys maps.Add returns for
      /// the marker's start and end. Hits that overlap and pass compare go into a new result, so
      /// returned markers come from the larger collection.
      /// </summary>
      private IMarkerResults OverlappingFind(IMarkerResults results, MarkerPairCompare compare)
      {
         MarkerResults results1;

         MarkerNode otherNode;
         ChronologicalMaps manyMaps = new ChronologicalMaps();
         bool outerFirst = (results.Count <= this.Count);

         IMarkerResults other = outerFirst ? results : this;
         results1 = outerFirst ? this : (MarkerResults)results;

         foreach (Marker marker in other)
         {
            int fromKey = maps.Add(marker.Period.From);
            int toKey = maps.Add(marker.Period.To);

            foreach (int key in results1.maps.Indices)
            {
               if (key >= fromKey && key <= toKey)
               {
                  ChronologicalMap map = results1.maps[key];

                  for (otherNode = map.First; otherNode != null; otherNode = otherNode.Next)
                  {
                     if (marker.Period.Overlaps(otherNode.Value.Period) && compare(marker, otherNode.Value))
                     {
                        manyMaps.Add(otherNode.Value);
                     }
                  }
               }
               else if (key > toKey)
               {
                  // Stops once keys pass toKey, which relies on Indices being ascending.
                  break;
               }
            }
         }

         return new MarkerResults(manyMaps);
      }

      /// <summary>
      /// Adds periods in forward enumeration order; the ref parameter is never reassigned.
      /// </summary>
      private void AddTo(ref Periods periods)
      {
         foreach (Marker marker in this)
         {
            periods.Add(marker.Period);
         }
      }

      /// <summary>
      /// For each block of map1, scans map2's blocks from node2 onward and removes from map2 every
      /// marker equal to one in an overlapping map1 block. After a removal, node2 moves to that
      /// block, so the next map1 block starts its scan there rather than at map2's start.
      /// </summary>
      private static void Remove(ChronologicalMap map1, ChronologicalMap map2)
      {
         for (LinkedListNode<MarkerBlock> node1 = map1.FirstBlock, node2 = map2.FirstBlock; node1 != null && node2 != null; node1 = node1.Next)
         {
            LinkedListNode<MarkerBlock> next2 = node2;
            bool done = false;
            do
            {
               if (node1.Value.Period.Overlaps(next2.Value.Period))
               {
                  done = Remove(map2, next2, node1);
               }
               if (done)
               {
                  node2 = next2;
                  done = false;
               }
               next2 = next2.Next;
            } while (next2 != null);
         }
      }

      /// <summary>
      /// Removes from node's block each marker that CompareTo finds equal to a marker of other
      /// whose period overlaps node's block, and reports whether anything was removed.
      /// </summary>
      private static bool Remove(ChronologicalMap map, LinkedListNode<MarkerBlock> node, LinkedListNode<MarkerBlock> other)
      {
         bool removed = false;
         for (int i = other.Value.FirstIndex; i <= other.Value.LastIndex; i++)
         {
            if (other.Value[i].Period.Overlaps(node.Value.Period))
            {
               for (int j = node.Value.FirstIndex; j <= node.Value.LastIndex; j++)
               {
                  if (node.Value[j].CompareTo(other.Value[i]) == 0)
                  {
                     map.Remove(node, j);
                     removed = true;
                  }
               }
            }
         }
         return removed;
      }

      /// <summary>
      /// Removes markers that comparison does not overlap, so only markers with an overlapping
      /// counterpart in comparison remain.
      /// </summary>
      public void RemoveOverlapping(IMarkerResults comparison)
      {
         RemoveIf(delegate(Marker marker)
            {
               return !comparison.Overlaps(marker);
            });
      }

      public void RemoveIf(MarkerComparisonDelegate comparison)
      {
         foreach (int key in maps.Indices)
         {
            Remove(comparison, maps[key].First);
         }
      }

      /// <summary>
      /// Remove unlinks the node and returns its successor, so the loop calls Next only on the keep
      /// path.
      /// </summary>
      private static void Remove(MarkerComparisonDelegate comparison, MarkerNode first)
      {
         MarkerNode next = first;
         while (next != null)
         {
            if (comparison(next.Value))
            {
               next = next.Remove();
            }
            else
            {
               next = next.Next;
            }
         }
      }

      /// <summary>
      /// Applies transform to every matching marker in every map and returns how many were
      /// transformed; nodes stay where they are.
      /// </summary>
      public int TransformIf(MarkerComparisonDelegate comparison, MarkerTransformDelegate transform)
      {
         int count = 0;
         foreach (int key in maps.Indices)
         {
            MarkerNode first = maps[key].First;
            count += Transform(comparison, transform, first);
         }
         return count;
      }

      private static int Transform(MarkerComparisonDelegate comparison, MarkerTransformDelegate transform, MarkerNode first)
      {
         int count = 0;
         while (first != null)
         {
            if (comparison(first.Value))
            {
               first.Transform(transform);
               count++;
            }
            first = first.Next;
         }
         return count;
      }

      public bool Overlaps(Marker marker)
      {
         return Overlaps(marker, Period.Relation.None);
      }

      /// <summary>
      /// maps.Find narrows the search to maps relevant to the marker's period, and the first match
      /// ends the search.
      /// </summary>
      public bool Overlaps(Marker marker, Period.Relation relation)
      {
         bool overlaps = false;
         foreach (ChronologicalMap map in maps.Find(marker.Period))
         {
            overlaps = Overlaps(marker, relation, map.First);
            if (overlaps)
            {
               break;
            }
         }
         return overlaps;
      }

      /// <summary>
      /// A candidate matches when it has the same location and the same type name, with apnea and
      /// hypopnea treated as interchangeable. The result is whether its period stands in the
      /// requested relation to the source marker's period.
      /// </summary>
      private static bool Overlaps(Marker sourceMarker, Period.Relation relation, MarkerNode first)
      {
         bool overlaps = false;
         while (first != null)
         {
            if (first.Value.Key.Location.CompareTo(sourceMarker.Key.Location) == 0
               && (first.Value.Key.Type.Name == sourceMarker.Key.Type.Name
               || (first.Value.Key.Type.Name == Types.Apnea && sourceMarker.Key.Type.Name == Types.Hypopnea)
               || (first.Value.Key.Type.Name == Types.Hypopnea && sourceMarker.Key.Type.Name == Types.Apnea)))
            {
               overlaps = first.Value.Period.IsRelatedTo(sourceMarker.Period, relation);
               if (overlaps)
               {
                  break;
               }
            }
            first = first.Next;
         }
         return overlaps;
      }

      #region enumerators
      /// <summary>
      /// Lazy iterator that yields markers map by map in stored order, each map from First along
      /// Next.
      /// </summary>
      private IEnumerator<Marker> forwards()
      {
         MarkerNode node;
         foreach (ChronologicalMap map in maps)
         {
            for (node = map.First; node != null; node = node.Next)
            {
               yield return node.Value;
            }
         }
      }

      /// <summary>
      /// Reverse counterpart: uses maps.Reversed and walks each map from Last along Previous.
      /// </summary>
      private IEnumerator<Marker> backwards()
      {
         MarkerNode node;
         foreach (ChronologicalMap map in maps.Reversed)
         {
            for (node = map.Last; node != null; node = node.Previous)
            {
               yield return node.Value;
            }
         }
      }

      public IEnumerator<Marker> GetEnumerator()
      {
         return forwards();
      }

      public IEnumerable<Marker> Reversed
      {
         get
         {
            return new MarkerResultsReversed(this);
         }
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return forwards();
      }

      /// <summary>
      /// Wrapper that lets Reversed be used in a foreach; each enumeration calls backwards afresh.
      /// </summary>
      private sealed class MarkerResultsReversed : IEnumerable<Marker>
      {
         private MarkerResults results;

         public MarkerResultsReversed(MarkerResults results)
         {
            this.results = results;
         }

         public IEnumerator<Marker> GetEnumerator()
         {
            return results.backwards();
         }

         System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
         {
            return GetEnumerator();
         }
      }
      #endregion

      /// <summary>
      /// Returns the other argument itself when one is empty. Otherwise it inserts clones of
      /// second's markers into first's maps and returns first, so first is changed in place. Both
      /// arguments must be MarkerResults.
      /// </summary>
      public static IMarkerResults Merge(IMarkerResults first, IMarkerResults second)
      {
         if (first.Count == 0) return second;
         if (second.Count == 0) return first;

         MarkerNode secondNode;
         Dictionary<int, int> keys;
         MarkerNode currentNode;

         MarkerResults results1 = (MarkerResults)first;
         MarkerResults results2 = (MarkerResults)second;

         // Create a lookup table with all the keys in both

         keys = new Dictionary<int, int>();
         // Key flags: 1 means only in first, 2 only in second, 3 both, because second adds 2; a
         // key in both ends as 1 + 2 = 3.
         foreach (int key in results1.maps.Indices)
         {
            keys.Add(key, 1);
         }
         foreach (int key in results2.maps.Indices)
         {
            if (keys.ContainsKey(key))
               keys[key] += 2;
            else
               keys.Add(key, 2);
         }

         // For all time stacks found in the second results, merge the markers chronologically into the first
         foreach (int key in keys.Keys)
         {
            if (keys[key] == 1) continue; // Only the first results contain this map

            secondNode = results2.maps[key].First;
            // For a shared key, this is a sorted merge by Marker.CompareTo, which expects both
            // maps to be in that order.
            if (keys[key] == 3)
            {
               currentNode = results1.maps[key].First;
               while (currentNode != null && secondNode != null)
               {
                  int comparison = currentNode.Value.CompareTo(secondNode.Value);
                  if (comparison < 0)
                  {
                     currentNode = currentNode.Next; // if this node comes before, move onto the next node
                  }
                  else if (comparison > 0)
                  {
                     // insert the other node in here and move the other one along
                     currentNode.InsertBefore(secondNode.Value.Clone());
                     secondNode = secondNode.Next;
                  }
                  else
                  {
                     secondNode = secondNode.Next; // When the markers are equal, we already have one
                  }
               }
            }

            // Appends whatever is left of second's map through maps.Add; for keys only second has,
            // that is the whole map.
            while (secondNode != null)
            {
               results1.maps.Add(secondNode.Value.Clone());
               secondNode = secondNode.Next;
            }
         }
         return results1;
      }

      /// <summary>
      /// Checks the perspective's Identify markers in the marker's period first, and queries Verify
      /// markers only if none of those overlap.
      /// </summary>
      public static bool Overlaps(IPerspective perspective, Marker marker)
      {
         bool overlaps = perspective.Find(ScoreAction.Identify, marker.Period, Period.Relation.None, Expression.All).Overlaps(marker);
         if (!overlaps)
         {
            overlaps = perspective.Find(ScoreAction.Verify, marker.Period, Period.Relation.None, Expression.All).Overlaps(marker);
         }
         return overlaps;
      }

      /// <summary>
      /// Removes from results each marker that overlaps an Identify or Verify marker of source.
      /// results must be a MarkerResults and is edited in place, not replaced.
      /// </summary>
      public static void RemoveOverlapping(IPerspective source, ref IMarkerResults results)
      {
         MarkerNode node;
         foreach (ChronologicalMap map in ((MarkerResults)results).maps)
         {
            node = map.First;
            while (node != null)
            {
               if (Overlaps(source, node.Value))
               {
                  node = node.Remove();
               }
               else
               {
                  node = node.Next;
               }
            }
         }
      }
   }
}
