/*
 * Holds fixed values shared by the terminal code: character codes, screen size, a run of note
 * values with three aliases for BIOS sounds, a UV inset, volume levels and KEYS_MAP.
 * InputWrapper.Poll walks KEYS_MAP in array order, so keys pressed in the same frame append their
 * characters in that order, not in press order. For letter entries the third item is used when
 * shift or caps lock is active; for every other entry it is used only while shift is held. Several
 * symbols appear in two entries: once under the key that types them shifted, and once under their
 * own KeyCode.
 */
using UnityEngine;

/// <summary>
/// This class contains all constants that don't require to be adjustable in the inspector
/// </summary>
public class Constant
{
    /// <summary>
    /// Character codes for space and the lowercase letters; 'a' to 'z' covers 122 - 97 + 1 = 26
    /// codes.
    /// </summary>
    public const short ASCII_SPACE = 32;
    public const short ASCII_LOWER_A = 97;
    public const short ASCII_LOWER_Z = 122;
    
    public const short SCREEN_WIDTH = 960;
    public const short SCREEN_HEIGHT = 960;
    
    // Notes used in boot up
    public const int NOTE_A = 220;
    /// <summary>
    /// Each value is about 1.06 times the one before it (233 / 220 is 1.059, 415 / 392 is 1.059),
    /// so the list climbs from NOTE_A in near-equal ratio steps.
    /// </summary>
    public const int NOTE_A_S = 233;
    public const int NOTE_B = 247;
    public const int NOTE_C = 262;
    public const int NOTE_C_S = 277;
    public const int NOTE_D = 294;
    public const int NOTE_D_S = 311;
    public const int NOTE_E = 330;
    public const int NOTE_F = 349;
    public const int NOTE_F_S = 370;
    public const int NOTE_G = 392;
    public const int NOTE_G_S = 415;
    
    // Notes used in BIOS
    public const int NOTE_ACKNOWLEDGE = NOTE_G;
    /// <summary>
    /// Like NOTE_ACKNOWLEDGE above, these alias base notes, so retuning NOTE_G, NOTE_F or NOTE_C
    /// changes them too.
    /// </summary>
    public const int NOTE_MESSAGE = NOTE_F;
    public const int NOTE_ERROR = NOTE_C;

    /// <summary>
    /// Added at or subtracted from each UV edge by the chunk handlers, so a quad samples only
    /// inside its own tile. With 16 tiles across, a tile spanning u 0 to 0.0625 is sampled from
    /// 0.0001 to 0.0624.
    /// </summary>
    public const float TEXTURE_BLEED = 0.0001f;

    /// <summary>
    /// Three ordered levels on a 0 to 1 scale, with each step higher than the last.
    /// </summary>
    public const float LOW_VOLUME = 0.1f;
    public const float MEDIUM_VOLUME = 0.5f;
    public const float HIGH_VOLUME = 1.0f;

    /// <summary>
    /// A tuple of (`KeyCode`, `char`, `char`) that is used to determine what input, in order:
    /// KeyCode: Key Code received from Unity
    /// char: Output if user does not hold down shift
    /// char: Output if user does hold down shift or pressed caps lock (or both works too now) 
    /// </summary>
    public static readonly (KeyCode, char, char)[] KEYS_MAP =
    {
        (KeyCode.BackQuote, '`', '~'),
        (KeyCode.Alpha1, '1', '!'),
        (KeyCode.Exclaim, '!', '!'),
        (KeyCode.Alpha2, '2', '"'),
        (KeyCode.At, '@', '@'),
        (KeyCode.Alpha3, '3', '#'),
        (KeyCode.Hash, '#', '#'),
        (KeyCode.Alpha4, '4', '$'),
        (KeyCode.Dollar, '$', '$'),
        (KeyCode.Alpha5, '5', '%'),
        (KeyCode.Percent, '%', '%'),
        (KeyCode.Alpha6, '6', '^'),
        (KeyCode.Caret, '^', '^'),
        (KeyCode.Alpha7, '7', '&'),
        (KeyCode.Ampersand, '&', '&'),
        (KeyCode.Alpha8, '8', '*'),
        (KeyCode.Asterisk, '*', '*'),
        (KeyCode.Alpha9, '9', '('),
        (KeyCode.LeftParen, '(', '('),
        (KeyCode.Alpha0, '0', ')'),
        (KeyCode.RightParen, ')', ')'),
        (KeyCode.Minus, '-', '_'),
        (KeyCode.Underscore, '_', '_'),
        (KeyCode.Equals, '=', '+'),
        (KeyCode.Plus, '+', '+'),
        (KeyCode.Backspace, '\b', '\b'),
        (KeyCode.Tab, '\t', '\t'),
        (KeyCode.Q, 'q', 'Q'),
        (KeyCode.W, 'w', 'W'),
        (KeyCode.E, 'e', 'E'),
        (KeyCode.R, 'r', 'R'),
        (KeyCode.T, 't', 'T'),
        (KeyCode.Y, 'y', 'Y'),
        (KeyCode.U, 'u', 'U'),
        (KeyCode.I, 'i', 'I'),
        (KeyCode.O, 'o', 'O'),
        (KeyCode.P, 'p', 'P'),
        (KeyCode.LeftBracket, '[', '{'),
        (KeyCode.LeftCurlyBracket, '{', '{'),
        (KeyCode.RightBracket, ']', '}'),
        (KeyCode.RightCurlyBracket, '}', '}'),
        (KeyCode.A, 'a', 'A'),
        (KeyCode.S, 's', 'S'),
        (KeyCode.D, 'd', 'D'),
        (KeyCode.F, 'f', 'F'),
        (KeyCode.G, 'g', 'G'),
        (KeyCode.H, 'h', 'H'),
        (KeyCode.J, 'j', 'J'),
        (KeyCode.K, 'k', 'K'),
        (KeyCode.L, 'l', 'L'),
        (KeyCode.Semicolon, ';', ':'),
        (KeyCode.Colon, ':', ':'),
        (KeyCode.Quote, '\'', '"'),
        (KeyCode.DoubleQuote, '"', '"'),
        (KeyCode.Backslash, '\\', '|'),
        (KeyCode.Pipe, '|', '|'),
        (KeyCode.Return, '\n', '\n'),
        (KeyCode.Z, 'z', 'Z'),
        (KeyCode.X, 'x', 'X'),
        (KeyCode.C, 'c', 'C'),
        (KeyCode.V, 'v', 'V'),
        (KeyCode.B, 'b', 'B'),
        (KeyCode.N, 'n', 'N'),
        (KeyCode.M, 'm', 'M'),
        (KeyCode.Comma, ',', '<'),
        (KeyCode.Less, '<', '<'),
        (KeyCode.Period, '.', '>'),
        (KeyCode.Greater, '>', '>'),
        (KeyCode.Slash, '/', '?'),
        (KeyCode.Question, '?', '?'),
        (KeyCode.Space, ' ', ' '),
        (KeyCode.Keypad0, '0', '0'),
        (KeyCode.Keypad1, '1', '1'),
        (KeyCode.Keypad2, '2', '2'),
        (KeyCode.Keypad3, '3', '3'),
        (KeyCode.Keypad4, '4', '4'),
        (KeyCode.Keypad5, '5', '5'),
        (KeyCode.Keypad6, '6', '6'),
        (KeyCode.Keypad7, '7', '7'),
        (KeyCode.Keypad8, '8', '8'),
        (KeyCode.Keypad9, '9', '9'),
        (KeyCode.KeypadPeriod, '.', '.'),
        (KeyCode.KeypadDivide, '/', '/'),
        (KeyCode.KeypadMultiply, '*', '*'),
        (KeyCode.KeypadMinus, '-', '-'),
        (KeyCode.KeypadPlus, '+', '+'),
        (KeyCode.KeypadEnter, '\n', '\n')
    };
}
