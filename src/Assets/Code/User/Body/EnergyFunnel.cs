// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class EnergyFunnel
    {
        public const byte SENDING = 101; // GAP
        public const byte UNCHARGED = 102; // GAP
    }
}
