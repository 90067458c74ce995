// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    public readonly struct CosmosInfo
    {
        public string PrettyName { get; } // GAP
        public long UnixTimestamp { get; } // GAP
        public CosmosInfo(string prettyName, string version, string prettyDate, long unixTimestamp, bool doggos) => throw new global::System.NotImplementedException(); // GAP
    }
}
