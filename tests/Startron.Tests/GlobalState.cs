using Xunit;

// The game keeps its state in static classes (ProgramState, GameState...): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    [CollectionDefinition("Global state", DisableParallelization = true)]
    public class GlobalState
    {
    }
}
