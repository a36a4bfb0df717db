// The tests share the IDE's global services, one controller stand-in port and WinForms under
// Mono, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
