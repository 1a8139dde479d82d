// The tests that start the program run it as a process of its own; run one test class at a time
// so those processes don't starve each other of the machine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
