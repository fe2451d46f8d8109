// Controls want one UI thread, so test classes do not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
