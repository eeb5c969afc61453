// The engine stand-in holds static state (scene, time, prefs): tests run one at a time and start with Host.Reset().
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
