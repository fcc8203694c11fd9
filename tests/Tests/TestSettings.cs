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

