using Transitions;
using Xunit;

namespace Tests
{
    public class TransitionsTests
    {
        [Fact]
        public void EaseInEaseOut_SpeedsUpThenSlowsDown_AndCompletesAtItsTime()
        {
            var type = new TransitionType_EaseInEaseOut(400);
            type.onTimer(100, out double quarter, out bool done1);
            type.onTimer(300, out double threeQuarters, out bool done2);
            type.onTimer(400, out double end, out bool done3);
            Assert.Equal(0.125, quarter, 6);
            Assert.Equal(0.875, threeQuarters, 6);
            Assert.False(done1 || done2);
            Assert.True(done3);
            Assert.Equal(1.0, end);
        }

        [Fact]
        public void Wait_HoldsTheStartUntilItsTime()
        {
            var type = new TransitionType_Wait(600);
            type.onTimer(599, out double before, out bool doneBefore);
            type.onTimer(600, out double after, out bool doneAfter);
            Assert.Equal(0.0, before);
            Assert.False(doneBefore);
            Assert.Equal(1.0, after);
            Assert.True(doneAfter);
        }
    }
}
