/*
 * Wraps a scorings source, loads it from a reader with true as the third argument, then runs a
 * Find over any period with all expressions on its active set.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel {
	public class TemporaryScorings {

		public TemporaryScorings(IScorings scorings) {
			Source = scorings;
		}

		public async Task Load(IScoringReader reader, CancellationToken cancellationToken) {
			await Source.Load(reader, cancellationToken, true);
			Source.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All);
		}

		public IScorings Source { get; }


	}
}
