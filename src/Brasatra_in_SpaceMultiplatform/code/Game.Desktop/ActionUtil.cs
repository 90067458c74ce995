// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class ActionUtil
    {
        public const int ACTION_AIRLOCK = 101; // GAP
        public const int ACTION_FIT = 102; // GAP
        public const int ACTION_OUTSIDE = 103; // GAP
        public static bool CanPerform(int action) => throw new global::System.NotImplementedException(); // GAP
        public static void FlagCannotPerform(Beeper beeper) => throw new global::System.NotImplementedException(); // GAP
        public static byte GetCrewMemberWhoCanPerform(int action) => throw new global::System.NotImplementedException(); // GAP
    }
}
