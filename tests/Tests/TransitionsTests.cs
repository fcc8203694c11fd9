/*
 * Checks the progress curves of two transition types by calling onTimer at chosen times, and
 * checks a transition run by a TransitionManager on its own thread. The manager test builds one
 * transition over two targets and starts it. It then removes one target straight away and pumps
 * window messages until the completed event fires or five seconds pass. Last, it checks which
 * properties reached their end values.
 */
using System.Diagnostics;
using Transitions;
using Xunit;
using WinFormsApplication = System.Windows.Forms.Application;

namespace Tests
{
    public class TransitionsTests
    {
        [Fact]
        public void EaseInEaseOut_SpeedsUpThenSlowsDown_AndCompletesAtItsTime()
        {
            var type = new TransitionType_EaseInEaseOut(400);
            // Times are out of the 400 given to the constructor: 100 is a quarter of the way and
            // 300 three quarters, which the curve maps to 0.125 and 0.875.
            type.onTimer(100, out double quarter, out bool done1);
            type.onTimer(300, out double threeQuarters, out bool done2);
            type.onTimer(400, out double end, out bool done3);
            // The 6 is the number of decimal places compared; 0.125 and 0.875 mirror each other
            // about the midpoint.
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
            // 599 is one short of the wait's length, so progress must still read 0 and not done.
            type.onTimer(599, out double before, out bool doneBefore);
            type.onTimer(600, out double after, out bool doneAfter);
            Assert.Equal(0.0, before);
            Assert.False(doneBefore);
            Assert.Equal(1.0, after);
            Assert.True(doneAfter);
        }

        public class Box
        {
            public int Left { get; set; }
            public float Width { get; set; }
        }

        [Fact]
        public void ManagerMovesPropertiesToTheirEnds_AndRemoveAllStopsATarget()
        {
            var moved = new Box { Left = 0, Width = 2f };
            var stopped = new Box { Left = 0 };
            var transition = new Transition(new TransitionType_EaseInEaseOut(60));
            transition.add(moved, "Left", 100);
            transition.add(moved, "Width", 5f);
            transition.add(stopped, "Left", 100);
            bool completed = false;
            // The handler runs on the pump thread, and this flag is what ends the message loop
            // below.
            transition.TransitionCompletedEvent += (s, e) => completed = true;
            // on a UI thread, as in the docking code: one with a window (Mono's timers tick only on a thread that made one)
            var pump = new System.Threading.Thread(() =>
            {
                using (var window = new System.Windows.Forms.Control())
                using (var manager = new TransitionManager())
                {
                    window.CreateControl();
                    transition.run(manager);
                    // Removed right after run, so stopped.Left should stay 0 while moved still
                    // reaches 100 and 5.
                    manager.RemoveAll(transition, stopped);
                    var watch = Stopwatch.StartNew();
                    // DoEvents lets the timer ticks be handled; the 5000 ms stopwatch bounds the
                    // wait if completion never comes.
                    while (!completed && watch.ElapsedMilliseconds < 5000)
                        WinFormsApplication.DoEvents();
                }
            });
            pump.Start();
            // Join waits until the loop has ended by completing or timing out, before the asserts
            // read the boxes.
            pump.Join();
            Assert.True(completed);
            Assert.Equal(100, moved.Left);
            Assert.Equal(5f, moved.Width);
            Assert.Equal(0, stopped.Left);
        }
    }
}
