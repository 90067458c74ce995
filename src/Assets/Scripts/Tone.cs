namespace Game
{
    // Tones of the beeper, as frequencies in Hz (the NOTE_* of the global Constant);
    // TerminalHandler plays the error beep for MIDDLE_C, the message beep for F, the acknowledge beep for G.
    internal enum Tone
    {
        MIDDLE_C = global::Constant.NOTE_C,
        F = global::Constant.NOTE_F,
        G = global::Constant.NOTE_G
    }
}
