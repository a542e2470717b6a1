using Xunit;

// The engine stand-in is global static state, so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
