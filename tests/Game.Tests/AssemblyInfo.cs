// The engine stand-in's state (objects, time, coroutines) is one per process: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
