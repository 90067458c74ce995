// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal class Processor
    {
        public void ProcessFromUnity() => throw new global::System.NotImplementedException(); // GAP
    }
}
