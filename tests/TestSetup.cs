using Xunit;

// The forms under test share one message loop, the working folder and the machine stores.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
