/*
 * Exposes the root auto-set period's MaxAPAP and MinAPAP limits on the collection.
 */
namespace BraneRix.Statistics.PAP {
    public class AutoSetPapPeriods : PapPeriods<AutoSetPapPeriod> {
        public AutoSetPapPeriods(AutoSetPapPeriod item) : base(item) {
        }
		
		public float MaxAPAP => Root.MaxAPAP;
		public float MinAPAP => Root.MinAPAP;
    }
}
