/*
 * Exposes the root period's inspiratory and expiratory pressures on the collection built around
 * it.
 */
namespace BraneRix.Statistics.PAP {
    public class BiPapPeriods : PapPeriods<BiPapPeriod> {
        public BiPapPeriods(BiPapPeriod item) : base(item) {
        }

        public float Inspiratory => Root.Inspiratory;
        public float Expiratory => Root.Expiratory;
    }
}
