using Xunit;

// The tests share process-wide state: the log listeners and the SharePoint stand-in's farm.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
