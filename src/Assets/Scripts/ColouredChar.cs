// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    public struct ColouredChar
    {
        public short BackColour; // GAP
        public char Character; // GAP
        public short FrontColour; // GAP
    }
}
