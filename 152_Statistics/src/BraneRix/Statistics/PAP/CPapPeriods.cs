/*
 * Exposes the root period's single pressure setting on the collection.
 */
namespace BraneRix.Statistics.PAP {
    public class CPapPeriods : PapPeriods<CPapPeriod> {
        public CPapPeriods(CPapPeriod item) : base(item) {
        }

        public float Pressure => Root.Pressure;
    }
}
