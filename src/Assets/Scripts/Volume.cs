// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal enum Volume
    {
        LOUD = 2,
        NORMAL = 1,
        QUIET = 0,
    }
}
