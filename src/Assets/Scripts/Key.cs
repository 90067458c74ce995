namespace Game
{
    // Codes of the keys given to Input.Feed: the Windows virtual-key numbers (System.ConsoleKey), so letters are
    // their upper-case ASCII codes and digits and space their ASCII codes; plus three codes of the Unity front end
    // (RETURN_UNITY for '\n', KEY_9_UNITY for '(' which would be read as DOWN_ARROW, BACKTICK_UNITY).
    internal enum Key
    {
        BACKSPACE = 8,
        ENTER = 13,
        ESCAPE = 27,
        SPACE = 32,
        LEFT_ARROW = 37,
        UP_ARROW = 38,
        RIGHT_ARROW = 39,
        DOWN_ARROW = 40,
        NUMPAD_5 = 101,
        F1 = 112,
        F2 = 113,
        F3 = 114,
        F4 = 115,
        F5 = 116,
        F6 = 117,
        F7 = 118,
        F8 = 119,
        F9 = 120,
        F10 = 121,
        F11 = 122,
        F12 = 123,
        PLUS = 187,
        MINUS = 189,
        RETURN_UNITY = 256,
        KEY_9_UNITY = 257,
        BACKTICK_UNITY = 258
    }
}
