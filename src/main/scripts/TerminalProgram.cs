// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class TerminalProgram
    {
        public enum Tile
        {
            APPARATUS,
            COMMUNICATOR,
            CONTAINER,
            CRATE_CONTAINER,
            GROGOTH,
            LANDER,
            MINE,
            NEST,
            PIRATE_BASE,
            SWAMP,
            TERMINAL,
        }
    }
}
