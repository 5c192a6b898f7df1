// The tests share Paras.config beside the exe and the forms' UI threads: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
