/*
 * Gathers the player's key presses into per-tick flags from two sources. On Unity the front end
 * calls Feed directly. On the consoles, ReadKeys runs on the drawing thread and drains
 * Console.ReadKey on Windows or ncurses getch elsewhere. It turns each key into a code of Key, its
 * character and its ctrl state, and queues these under a lock. TakeConsoleKeys, on the processing
 * thread, replays the queue through Feed, which sets flags or edits the typed string and hands
 * arrows to FeedArrow; the processors then read the flags, and Clear must follow them so each
 * press counts for a single tick.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Game
{
    // The keys pressed since the last processing tick, one flag per key that the processors read. The front end feeds
    // the keys in (Feed, in the codes of Key); the processing handler clears the flags after each tick (Clear).
    // While ProgramState.typing, typed characters go into ProgramState.typedString instead of the key flags.
    internal class Input
    {
        // key codes of ncurses (keypad on)
        private const int CURSES_KEY_DOWN = 258;
        private const int CURSES_KEY_UP = 259;
        private const int CURSES_KEY_LEFT = 260;
        private const int CURSES_KEY_RIGHT = 261;
        private const int CURSES_KEY_BACKSPACE = 263;
        /// <summary>
        /// F0 itself is never mapped; F1 to F12 arrive as F0 + 1 to F0 + 12 and are translated by
        /// the F-key branch of ReadLinuxKeys.
        /// </summary>
        private const int CURSES_KEY_F0 = 264;
        private const int CURSES_KEY_ENTER = 343;
        private const int CURSES_KEY_B2 = 350; // centre of the keypad

        /// <summary>
        /// Each flag is set by Feed and stays true until Clear, so a key pressed twice in one tick
        /// reads the same as once.
        /// </summary>
        public bool aKey;
        public bool bKey;
        public bool cKey;
        public bool dKey;
        public bool eKey;
        public bool fKey;
        public bool gKey;
        public bool hKey;
        public bool iKey;
        public bool jKey;
        public bool kKey;
        public bool lKey;
        public bool mKey;
        public bool nKey;
        public bool oKey;
        public bool pKey;
        public bool qKey;
        public bool rKey;
        public bool sKey;
        public bool tKey;
        public bool uKey;
        public bool vKey;
        public bool wKey;
        public bool xKey;
        public bool yKey;
        public bool zKey;
        public bool oneKey;
        public bool twoKey;
        public bool threeKey;
        public bool fourKey;
        public bool fiveKey;
        public bool sixKey;
        public bool sevenKey;
        public bool eightKey;
        public bool nineKey;
        public bool upKey;
        public bool downKey;
        public bool leftKey;
        public bool rightKey;
        public bool ctrlUpKey;
        public bool ctrlDownKey;
        public bool ctrlLeftKey;
        public bool ctrlRightKey;
        public bool escapeKey;
        public bool enterKey;
        public bool spaceKey;
        public bool backSpaceKey;
        public bool gravKey;
        public bool plusKey;
        public bool minusKey;
        public bool numPad5Key;
        public bool f5Key;
        /// <summary>
        /// Not a key of its own: TakeConsoleKeys sets it from each queued key just before Feed, so
        /// FeedArrow sees the modifier of the key being fed.
        /// </summary>
        public bool ctrl;

        // keys read from the console on the thread that draws, fed in on the processing thread
        private readonly List<(int keyCode, char character, bool ctrl)> consoleKeys = new List<(int keyCode, char character, bool ctrl)>();

        /// <summary>
        /// Enter, escape, backtick, F5 and backspace are matched by key code first, so they act
        /// even while typing; only backspace behaves differently then, editing typedString instead
        /// of setting its flag.
        /// </summary>
        public void Feed(int keyCode, char character)
        {
            // keys that are never typed
            switch (keyCode)
            {
                case (int)Key.RETURN_UNITY:
                case (int)Key.ENTER:
                    enterKey = true;
                    return;
                case (int)Key.ESCAPE:
                    escapeKey = true;
                    return;
                case (int)Key.BACKTICK_UNITY:
                    gravKey = true;
                    return;
                case (int)Key.F5:
                    f5Key = true;
                    return;
                case (int)Key.BACKSPACE:
                    if (ProgramState.typing)
                    {
                        // On an empty typed string backspace does nothing; without this check
                        // Substring would get a length of -1 and throw.
                        if (ProgramState.typedString.Length > 0)
                        {
                            ProgramState.typedString = ProgramState.typedString.Substring(0, ProgramState.typedString.Length - 1);
                        }
                    }
                    else
                    {
                        backSpaceKey = true;
                    }
                    return;
            }

            // Also caught by character, so a backtick never ends up in typedString, whatever key
            // code it came with.
            if (character == '`')
            {
                gravKey = true;
                return;
            }

            // '☺' marks a key without a character
            bool typedCharacter = character >= ' ' && character != '☺' && character != '\u007f';

            // While typing, letters, digits and space go only to typedString and set none of the
            // flags; only keys without a character, such as arrows, still reach FeedArrow.
            if (ProgramState.typing)
            {
                if (typedCharacter)
                {
                    ProgramState.typedString += character;
                }
                else
                {
                    FeedArrow(keyCode);
                }
                return;
            }

            // Letters are matched by their upper-case code: ReadLinuxKeys turns 'a' into 'A', and
            // Windows ConsoleKey values for letters and digits equal the upper-case ASCII codes.
            switch (keyCode)
            {
                case 'A': aKey = true; break;
                case 'B': bKey = true; break;
                case 'C': cKey = true; break;
                case 'D': dKey = true; break;
                case 'E': eKey = true; break;
                case 'F': fKey = true; break;
                case 'G': gKey = true; break;
                case 'H': hKey = true; break;
                case 'I': iKey = true; break;
                case 'J': jKey = true; break;
                case 'K': kKey = true; break;
                case 'L': lKey = true; break;
                case 'M': mKey = true; break;
                case 'N': nKey = true; break;
                case 'O': oKey = true; break;
                case 'P': pKey = true; break;
                case 'Q': qKey = true; break;
                case 'R': rKey = true; break;
                case 'S': sKey = true; break;
                case 'T': tKey = true; break;
                case 'U': uKey = true; break;
                case 'V': vKey = true; break;
                case 'W': wKey = true; break;
                case 'X': xKey = true; break;
                case 'Y': yKey = true; break;
                case 'Z': zKey = true; break;
                case '1': oneKey = true; break;
                case '2': twoKey = true; break;
                case '3': threeKey = true; break;
                case '4': fourKey = true; break;
                case '5': fiveKey = true; break;
                case '6': sixKey = true; break;
                case '7': sevenKey = true; break;
                case '8': eightKey = true; break;
                case '9': nineKey = true; break;
                case (int)Key.KEY_9_UNITY: nineKey = true; break;
                case (int)Key.SPACE: spaceKey = true; break;
                case (int)Key.PLUS: plusKey = true; break;
                case (int)Key.MINUS: minusKey = true; break;
                case (int)Key.NUMPAD_5: numPad5Key = true; break;
                default:
                    // A printable character with no flag of its own, such as punctuation fed with
                    // key code 0, is dropped here; only keys without a character are tried as
                    // arrows.
                    if (!typedCharacter)
                    {
                        FeedArrow(keyCode);
                    }
                    break;
            }
        }

        /// <summary>
        /// The ctrl field picks between the plain and the ctrl flag of each arrow; any other code
        /// is ignored.
        /// </summary>
        private void FeedArrow(int keyCode)
        {
            switch (keyCode)
            {
                case (int)Key.UP_ARROW:
                    if (ctrl)
                    {
                        ctrlUpKey = true;
                    }
                    else
                    {
                        upKey = true;
                    }
                    break;
                case (int)Key.DOWN_ARROW:
                    if (ctrl)
                    {
                        ctrlDownKey = true;
                    }
                    else
                    {
                        downKey = true;
                    }
                    break;
                case (int)Key.LEFT_ARROW:
                    if (ctrl)
                    {
                        ctrlLeftKey = true;
                    }
                    else
                    {
                        leftKey = true;
                    }
                    break;
                case (int)Key.RIGHT_ARROW:
                    if (ctrl)
                    {
                        ctrlRightKey = true;
                    }
                    else
                    {
                        rightKey = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// ctrl is not in the list, so a ctrl state with no key flag set still gives false.
        /// </summary>
        public bool GetAnyKey()
        {
            return aKey || bKey || cKey || dKey || eKey || fKey || gKey || hKey || iKey ||
                jKey || kKey || lKey || mKey || nKey || oKey || pKey || qKey || rKey ||
                sKey || tKey || uKey || vKey || wKey || xKey || yKey || zKey || oneKey ||
                twoKey || threeKey || fourKey || fiveKey || sixKey || sevenKey || eightKey || nineKey || upKey ||
                downKey || leftKey || rightKey || ctrlUpKey || ctrlDownKey || ctrlLeftKey || ctrlRightKey || escapeKey || enterKey ||
                spaceKey || backSpaceKey || gravKey || plusKey || minusKey || numPad5Key || f5Key;
        }

        // after a processing tick: the keys have been handled
        public void Clear()
        {
            aKey = bKey = cKey = dKey = eKey = fKey = gKey = hKey = iKey = false;
            jKey = kKey = lKey = mKey = nKey = oKey = pKey = qKey = rKey = false;
            sKey = tKey = uKey = vKey = wKey = xKey = yKey = zKey = oneKey = false;
            twoKey = threeKey = fourKey = fiveKey = sixKey = sevenKey = eightKey = nineKey = upKey = false;
            downKey = leftKey = rightKey = ctrlUpKey = ctrlDownKey = ctrlLeftKey = ctrlRightKey = escapeKey = enterKey = false;
            spaceKey = backSpaceKey = gravKey = plusKey = minusKey = numPad5Key = f5Key = false;
            // Reset along with the flags, so a ctrl state seen in one tick is not left over for
            // arrows fed in the next.
            ctrl = false;
        }

        // On the consoles, called by the thread that draws (ncurses is not thread-safe); Unity feeds its keys itself.
        public void ReadKeys()
        {
            if (ProgramState.isUnity)
            {
                return;
            }

            if (ProgramState.isWindows)
            {
                ReadWindowsKeys();
            }
            else
            {
                ReadLinuxKeys();
            }
        }

        // On the processing thread, before the processors run
        public void TakeConsoleKeys()
        {
            // The lock covers both the replay and the Clear, so the drawing thread cannot add a
            // key that would then be lost, nor change the list while it is being enumerated.
            lock (consoleKeys)
            {
                foreach ((int keyCode, char character, bool withCtrl) in consoleKeys)
                {
                    // Set before every Feed, since FeedArrow reads it to choose the ctrl arrows.
                    ctrl = withCtrl;
                    Feed(keyCode, character);
                }
                consoleKeys.Clear();
            }
        }

        /// <summary>
        /// The drawing thread's only way into consoleKeys; it locks the same list object as
        /// TakeConsoleKeys.
        /// </summary>
        private void AddConsoleKey(int keyCode, char character, bool withCtrl)
        {
            lock (consoleKeys)
            {
                consoleKeys.Add((keyCode, character, withCtrl));
            }
        }

        private void ReadWindowsKeys()
        {
            // Drains every key that is waiting without blocking; ReadKey(true) keeps the key from
            // being echoed to the console.
            while (Console.KeyAvailable)
            {
                ConsoleKeyInfo keyInfo = Console.ReadKey(true);
                // ConsoleKey values are passed on as they are, except keypad plus and minus, which
                // become Key.PLUS and Key.MINUS so they set the same flags as the main keys.
                int keyCode = (int)keyInfo.Key;
                if (keyInfo.Key == ConsoleKey.Add)
                {
                    keyCode = (int)Key.PLUS;
                }
                else if (keyInfo.Key == ConsoleKey.Subtract)
                {
                    keyCode = (int)Key.MINUS;
                }
                AddConsoleKey(keyCode, keyInfo.KeyChar, (keyInfo.Modifiers & ConsoleModifiers.Control) != 0);
            }
        }

        private void ReadLinuxKeys()
        {
            int key;
            // Loops until getch reports ERROR_KEY, so one call queues every key that is waiting.
            while ((key = NCurses.getch()) != NCurses.ERROR_KEY)
            {
                switch (key)
                {
                    case CURSES_KEY_UP: AddConsoleKey((int)Key.UP_ARROW, '☺', false); break;
                    case CURSES_KEY_DOWN: AddConsoleKey((int)Key.DOWN_ARROW, '☺', false); break;
                    case CURSES_KEY_LEFT: AddConsoleKey((int)Key.LEFT_ARROW, '☺', false); break;
                    case CURSES_KEY_RIGHT: AddConsoleKey((int)Key.RIGHT_ARROW, '☺', false); break;
                    case CURSES_KEY_BACKSPACE:
                    // 127 is DEL, which many terminals send for backspace, so it is mapped the
                    // same way as the curses backspace code.
                    case 127:
                        AddConsoleKey((int)Key.BACKSPACE, '\b', false);
                        break;
                    case 8: AddConsoleKey((int)Key.BACKSPACE, '\b', true); break; // ctrl + backspace
                    case CURSES_KEY_ENTER:
                    case 13:
                        AddConsoleKey((int)Key.ENTER, '\r', false);
                        break;
                    case 10: AddConsoleKey('J', '☺', true); break; // ctrl + j (nonl: enter comes as 13)
                    case 27: AddConsoleKey((int)Key.ESCAPE, '☺', false); break;
                    case 0: AddConsoleKey(' ', ' ', true); break; // ctrl + space
                    case CURSES_KEY_B2: AddConsoleKey((int)Key.NUMPAD_5, '☺', false); break;
                    case '+':
                    // '=' also counts as plus. The character stays as it was typed, so while
                    // typing, '=' and '+' are still entered as themselves.
                    case '=':
                        AddConsoleKey((int)Key.PLUS, (char)key, false);
                        break;
                    case '-': AddConsoleKey((int)Key.MINUS, '-', false); break;
                    default:
                        // Lower-case letters become upper-case codes, e.g. 'q' 113 - 32 = 81 'Q',
                        // so they match the letter cases in Feed, while the character keeps its
                        // case for typing.
                        if (key >= 'a' && key <= 'z')
                        {
                            AddConsoleKey(key - 32, (char)key, false);
                        }
                        else if ((key >= 'A' && key <= 'Z') || (key >= '0' && key <= '9') || key == ' ')
                        {
                            AddConsoleKey(key, (char)key, false);
                        }
                        else if (key > ' ' && key < 127)
                        {
                            // Key code 0 matches no case in Feed, so e.g. '.' sets no flag and is
                            // kept only while typing.
                            AddConsoleKey(0, (char)key, false); // only a typed character
                        }
                        else if (key > CURSES_KEY_F0 && key <= CURSES_KEY_F0 + 12)
                        {
                            // F5 arrives as 264 + 5 = 269, which gives Key.F1 + 269 - 264 - 1 =
                            // Key.F1 + 4.
                            AddConsoleKey((int)Key.F1 + key - CURSES_KEY_F0 - 1, '☺', false);
                        }
                        else if (key > 255)
                        {
                            // ctrl + arrow keys have no fixed code in ncurses, only a name
                            switch (Marshal.PtrToStringAnsi(NCurses.keyname(key)))
                            {
                                case "kUP5": AddConsoleKey((int)Key.UP_ARROW, '☺', true); break;
                                case "kDN5": AddConsoleKey((int)Key.DOWN_ARROW, '☺', true); break;
                                case "kLFT5": AddConsoleKey((int)Key.LEFT_ARROW, '☺', true); break;
                                case "kRIT5": AddConsoleKey((int)Key.RIGHT_ARROW, '☺', true); break;
                            }
                        }
                        // Any other key, such as another control code or a named key not listed
                        // above, is dropped.
                        break;
                }
            }
        }
    }
}
