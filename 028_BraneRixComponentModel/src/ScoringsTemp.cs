/*
 * Loads scorings into the wrapped IScorings, either from a result set or from a reader. After
 * either load it runs a Find over the active scoring with Period.Any, Overlaps and Expression.All.
 */
using System;

namespace BraneRix.ComponentModel
{
	public class ScoringsTemp
	{
		private IScorings _source;

		public IScorings Source
		{
			get
			{
				return this._source;
			}
		}

		public ScoringsTemp(IScorings scorings)
		{
			this._source = scorings;
		}

		public void Load(ScoringLoadResults result)
		{
			this._source.Load(result);
			this._source.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All);
		}

		public void Load(IScoringReader reader)
		{
			this._source.Load(reader);
			this._source.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All);
		}
	}
}
