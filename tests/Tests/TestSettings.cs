// Tests capture Console.Out and set process-wide settings (databases, plugin caches): run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class TestThreads
    {
        // Tests that run device pumps, servers and analyses leave pool threads busy while later tests wait on the pool
        // (Mono adds a pool thread only every half second): start with enough threads
        // Mono's Control constructor puts its WindowsFormsSynchronizationContext in place of any other (Windows keeps a
        // context already set), and that context posts to the thread that made the first one, not to the test's thread
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start()
        {
            System.Threading.ThreadPool.SetMinThreads(64, 64);
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
        }
    }
}


namespace Tests
{
    // A form's async handlers resume on the context that was current when they awaited; xunit's own context runs them on
    // its worker threads, off the form's thread: post them to this thread's queue, pumped by the test's DoEvents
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
