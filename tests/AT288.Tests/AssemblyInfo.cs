using Xunit;

// Reader keeps its device callback in a static field, so only one reader may run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
