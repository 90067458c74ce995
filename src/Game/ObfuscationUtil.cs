namespace Game
{
    /*
     * Obfuscator only intended to keep save data 'tampering proof' which encourages competition,
     * not to provide true cyberpunk security.
    */
    public class ObfuscationUtil
    {
        static private BidirectionalDictionary<string> obfuscator = new BidirectionalDictionary<string> {
            { "A", "m" },
            { "B", "!" },
            { "C", "G" },
            { "D", "M" },
            { "E", "O" },
            { "F", "y" },
            { "G", "*" },
            { "H", "T" },
            { "I", "R" },
            { "J", "s" },
            { "K", "{" },
            { "L", "r" },
            { "M", "V" },
            { "N", "z" },
            { "O", "X" },
            { "P", "#" },
            { "Q", "£" },
            { "R", "0" },
            { "S", "P" },
            { "T", "," },
            { "U", "a" },
            { "V", "g" },
            { "W", "|" },
            { "X", "7" },
            { "Y", "'" },
            { "Z", "[" },
            { "a", "Z" },
            { "b", "d" },
            { "c", "i" },
            { "d", "k" },
            { "e", ";" },
            { "f", ")" },
            { "g", "J" },
            { "h", "8" },
            { "i", ">" },
            { "j", "D" },
            { "k", "(" },
            { "l", "t" },
            { "m", "<" },
            { "n", "v" },
            { "o", "L" },
            { "p", "2" },
            { "q", "Y" },
            { "r", "q" },
            { "s", "n" },
            { "t", "}" },
            { "u", "1" },
            { "v", "F" },
            { "w", "3" },
            { "x", "+" },
            { "y", "o" },
            { "z", "e" },
            { "0", "S" },
            { "1", "Q" },
            { "2", "U" },
            { "3", "l" },
            { "4", "W" },
            { "5", "C" },
            { "6", "_" },
            { "7", "5" },
            { "8", "I" },
            { "9", "]" },
            { "!", "=" },
            { "£", "p" },
            { "$", "f" },
            { "%", "K" },
            { "^", "-" },
            { "&", "@" },
            { "*", "&" },
            { "(", "`" },
            { ")", "c" },
            { "-", "%" },
            { "_", "x" },
            { "=", "^" },
            { "+", "u" },
            { "[", "B" },
            { "]", "N" },
            { "{", "6" },
            { "}", ":" },
            { ";", "A" },
            { ":", "~" },
            { "'", "H" },
            { "@", "j" },
            { "#", "w" },
            { "~", "b" },
            { ",", "." },
            { ".", "4" },
            { "<", "$" },
            { ">", "E" },
            { "|", "9" },
            { "`", "h" },
        };

        /// <summary>
        /// Builds the result one character at a time from the table, so "AB" becomes "m!" and
        /// output length matches input length for characters in the table. Each += creates a new
        /// string.
        /// </summary>
        public static string Obfuscate(string toObfuscate)
        {
            string toReturn = "";
            foreach (char character in toObfuscate) {
                toReturn += obfuscator.GetB(character.ToString());
            }
            return toReturn;
        }

        public static string Deobfuscate(string toDeobfuscate)
        {
            string toReturn = "";
            foreach (char character in toDeobfuscate)
            {
                toReturn += obfuscator.GetA(character.ToString());
            }
            return toReturn;
        }

        /// <summary>
        /// The order of the Replace calls builds larger tokens from smaller ones. "0,0,0,0" becomes
        /// ☺, "☺;" becomes ☻, four ☻ become ♥ and four ♥ become ♦, so sixteen "0,0,0,0;" shrink to
        /// one ♦. The final step runs after "entityInventory:" has become "`1" and after the zero
        /// runs have collapsed. It therefore matches that prefix followed by the equivalent of 30
        /// copies of "0,0,0,0;" (16 + 12 + 2).
        /// </summary>
        public static string Collapse(string originalString)
        {
            /* Squashes common serialization comma patterns down to single characters,
               requires swapovers in Expand() */
            return originalString.Replace(
                "0,0,0,0", "☺"
            ).Replace(
                "☺;", "☻"
            ).Replace(
                "☻☻☻☻", "♥"
            ).Replace(
                "♥♥♥♥", "♦"
            ).Replace(
                ",0,0", "◙"
            ).Replace(
                "system:", "♣"
            ).Replace(
                "entity:", "♠"
            ).Replace(
                "entityMap:", "`0"
            ).Replace(
                "entityInventory:", "`1"
            ).Replace(
                "98,1", "`2"
            ).Replace(
                "99,1", "`3"
            ).Replace(
                "102,1", "`4"
            ).Replace(
                "Scrap", "`5"
            ).Replace(
                "Junk", "`6"
            ).Replace(
                "Rock", "`7"
            ).Replace(
                "Debris", "`8"
            ).Replace(
                "Materials", "`9"
            ).Replace(
                "`1♦♥♥♥☻☻", "☼"
            );
        }

        /// <summary>
        /// Undoes Collapse in reverse order. ☼ is unfolded first so that the "`1" it yields is
        /// restored to "entityInventory:" by a later step. ♦ unfolds before ♥, ♥ before ☻ and ☻
        /// before ☺, so nested tokens are rebuilt fully: ♦ becomes four ♥, then sixteen ☻, then
        /// sixteen "☺;", then sixteen "0,0,0,0;". Changing the step order in one method without
        /// mirroring it in the other breaks the round trip.
        /// </summary>
        public static string Expand(string shorthandString)
        {
            /* Expands simplified serialized strings back out to full detailed serialized strings */
            return shorthandString.Replace(
                "☼", "`1♦♥♥♥☻☻"
            ).Replace(
                "`9", "Materials"
            ).Replace(
                "`8", "Debris"
            ).Replace(
                "`7", "Rock"
            ).Replace(
                "`6", "Junk"
            ).Replace(
                "`5", "Scrap"
            ).Replace(
                "`4", "102,1"
            ).Replace(
                "`3", "99,1"
            ).Replace(
                "`2", "98,1"
            ).Replace(
                "`1", "entityInventory:"
            ).Replace(
                "`0", "entityMap:"
            ).Replace(
                "♠", "entity:"
            ).Replace(
                "♣", "system:"
            ).Replace(
                "◙", ",0,0"
            ).Replace(
                "♦", "♥♥♥♥"
            ).Replace(
                "♥", "☻☻☻☻"
            ).Replace(
                "☻", "☺;"
            ).Replace(
                "☺", "0,0,0,0"
            );
        }
    }
}
