/*
 * Exposes the root custom period's Setting value on the collection built around it.
 */
namespace BraneRix.Statistics.PAP {
    public class CustomPapPeriods : PapPeriods<CustomPapPeriod> {
        public CustomPapPeriods(CustomPapPeriod root) : base(root) {
        }

        public float Setting => Root.Setting;
    }
}
