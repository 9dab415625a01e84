using Xunit;

// Windows Forms under Mono keeps one user-interface thread state: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
