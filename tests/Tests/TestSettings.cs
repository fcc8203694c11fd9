// Tests capture Console.Out and set process-wide settings (databases, plugin caches): run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
