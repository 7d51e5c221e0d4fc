using Xunit;

// The engine stand-in is one world for the whole process: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
