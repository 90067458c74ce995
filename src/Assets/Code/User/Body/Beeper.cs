// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal class Beeper
    {
        public bool beep; // GAP
        public int tone; // GAP
        public void Beep(int frequency, int duration) => throw new global::System.NotImplementedException(); // GAP
        public void BeepAcknowledge() => throw new global::System.NotImplementedException(); // GAP
        public void BeepError() => throw new global::System.NotImplementedException(); // GAP
        public void BeepMessage() => throw new global::System.NotImplementedException(); // GAP
    }
}
