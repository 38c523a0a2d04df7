using Xunit;

// The Bluetooth stand-in takes its endpoint from one process-wide setting, so only one reader may
// run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
