using Xunit;

// The engine, the pool and the server stand-in are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
