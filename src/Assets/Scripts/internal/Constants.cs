// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Constants
    {
        public enum SdarsAction
        {
            ENTERADDONSSHOP,
            ENTERADMINISTRATION,
            ENTERBANK,
            ENTERBAR,
            ENTERDATABASE,
            ENTERPIRATESHOP,
            ENTERSCRAPYARD,
            ENTERSHOP,
            SEEKBRIDGE,
            SEEKCARGOBAY,
            SEEKCOMPUTER,
            SEEKENGINEERING,
            SEEKQUARTERS,
            SEEKREADYROOM,
            UNDOCK,
        }
    }
}
