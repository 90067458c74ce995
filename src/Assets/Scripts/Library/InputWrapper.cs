using System;
using UnityEngine;

/// <summary>
/// A wrapper class for some extra features for inputs that Unity doesn't implement,
/// but is important for BIOS
/// </summary>
public class InputWrapper : MonoBehaviour
{
    public static  string         InputBuffer            { get; private set; }

    /// <summary>
    /// Only Windows can report the caps lock state, so elsewhere it starts as off and is then
    /// tracked only by toggling on the CapsLock key-down.
    /// </summary>
    private static bool capsLock = OperatingSystem.IsWindows() && Console.CapsLock; // Note: There are some lags, this is a best effort solution (only Windows can tell)
    private static float lastKeyPressTime;
    private static KeyCode lastCharacterPressed = KeyCode.None;

    /// <summary>
    /// Should be called in BIOS Update that checks for relevant inputs, 
    /// specifically used for Key Repeat jobs.
    /// </summary>
    /// <param name="keyRepeat">The time in seconds between each key repeat</param>
    /// <param name="keyRepeatWait">The minimum time in seconds before a key will repeat</param>
    public static void Poll(float keyRepeat, float keyRepeatWait)
    {
        if (Input.GetKeyDown(KeyCode.CapsLock))
            capsLock = !capsLock;

        // The buffer is cleared on every poll, so it holds only the characters typed this frame
        // and must be read after Poll in the same frame.
        InputBuffer = string.Empty;

        foreach (var (key, plain, shift) in Constant.KEYS_MAP)
        {
            if (Input.GetKeyDown(key))
            {
                // Only the most recently pressed key can repeat.
                lastCharacterPressed = key;
                lastKeyPressTime = Time.time;
                AddCharacterToBuffer(plain, shift);
            }
            else if (
                Input.GetKey(key) && 
                lastCharacterPressed == key &&
                (Time.time - lastKeyPressTime >= keyRepeatWait)) 
            {
                // This backdates the press so that the next repeat comes after keyRepeat, not
                // after the full wait again. With wait 0.5 and repeat 0.05, this sets it to now -
                // 0.45.
                lastKeyPressTime = Time.time - keyRepeatWait + keyRepeat;
                AddCharacterToBuffer(plain, shift);
            }
        }
    }

    private static void AddCharacterToBuffer(char character, char shiftCharacter)
    {
        bool hasPressedShift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);

        // This reduces to capsLock || shift, so letters are upper case with either one or both.
        // Other keys follow shift only.
        bool shiftBehaviour = hasPressedShift && !capsLock || capsLock;

        if (char.IsLetter(character))
            InputBuffer += shiftBehaviour ? shiftCharacter : character;
        else
            InputBuffer += hasPressedShift ? shiftCharacter : character;
    }
}
