using Xunit;

// The engine stand-ins are singletons (object database, process list, FSM, players): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
