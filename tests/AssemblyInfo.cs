using Xunit;

// The engine stand-in is one static world: tests take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
