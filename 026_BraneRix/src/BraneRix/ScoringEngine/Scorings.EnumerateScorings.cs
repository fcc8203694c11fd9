/*
 * Lazily yields one scoring per id in _scoringSet, each made by Scoring._CreateForRead from that
 * entry, its id and this collection.
 */
using System.Collections.Generic;

using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
   public partial class Scorings : IScorings
      {
         #region IScorings Members
         private IEnumerable<IScoring> EnumerateScorings()
         {
            foreach (int id in _scoringSet.GetKeys())
            {
               yield return Scoring._CreateForRead(_scoringSet[id], id, this, true);
            }
         }
         #endregion

      }
}
