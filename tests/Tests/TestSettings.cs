// Tests capture Console.Out and set process-wide settings (databases, plugin caches): run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class TestThreads
    {
        // Tests that run device pumps, servers and analyses leave pool threads busy while later tests wait on the pool
        // (Mono adds a pool thread only every half second): start with enough threads
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start() => System.Threading.ThreadPool.SetMinThreads(64, 64);
    }
}


namespace Tests
{
    // A form's async handlers resume on the context that was current when they awaited; xunit's own context runs them on
    // its worker threads, off the form's thread and unpumped (and Mono's WindowsFormsSynchronizationContext posts to the
    // thread that first made one): post them to this thread's queue, pumped by the test's DoEvents
    internal sealed class FormsContext : System.Threading.SynchronizationContext, System.IDisposable
    {
        readonly System.Threading.SynchronizationContext previous = Current;
        readonly System.Windows.Forms.Control queue = new System.Windows.Forms.Control();
        public FormsContext() { _ = queue.Handle; SetSynchronizationContext(this); }
        public override void Post(System.Threading.SendOrPostCallback d, object state) => queue.BeginInvoke(d, state);
        public override void Send(System.Threading.SendOrPostCallback d, object state) => queue.Invoke(d, state);
        public void Dispose() { SetSynchronizationContext(previous); queue.Dispose(); }
    }
}
