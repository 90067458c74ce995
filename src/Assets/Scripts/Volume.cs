namespace Game
{
    // Beeper and music volume (ProgramState.beeperVolume / musicVolume; startron.cfg: low, medium, high)
    internal enum Volume
    {
        QUIET = 0,
        NORMAL = 1,
        LOUD = 2
    }
}
