namespace Game
{
    // Music modes (ProgramState.musicMode; startron.cfg: off, cycle, dynamic).
    // 1 (cycle) is written as a literal case by TerminalHandler.
    internal enum Music
    {
        SILENT = 0,
        DYNAMIC = 2
    }
}
