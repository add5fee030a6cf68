// The engine stand-in and the scripts keep static state: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
