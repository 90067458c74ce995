// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal class Input
    {
        public bool aKey; // GAP
        public bool bKey; // GAP
        public bool backSpaceKey; // GAP
        public bool cKey; // GAP
        public bool ctrl; // GAP
        public bool ctrlDownKey; // GAP
        public bool ctrlLeftKey; // GAP
        public bool ctrlRightKey; // GAP
        public bool ctrlUpKey; // GAP
        public bool dKey; // GAP
        public bool downKey; // GAP
        public bool eKey; // GAP
        public bool eightKey; // GAP
        public bool enterKey; // GAP
        public bool escapeKey; // GAP
        public bool f5Key; // GAP
        public bool fKey; // GAP
        public bool fiveKey; // GAP
        public bool fourKey; // GAP
        public bool gKey; // GAP
        public bool gravKey; // GAP
        public bool hKey; // GAP
        public bool iKey; // GAP
        public bool jKey; // GAP
        public bool kKey; // GAP
        public bool lKey; // GAP
        public bool leftKey; // GAP
        public bool mKey; // GAP
        public bool minusKey; // GAP
        public bool nKey; // GAP
        public bool nineKey; // GAP
        public bool numPad5Key; // GAP
        public bool oKey; // GAP
        public bool oneKey; // GAP
        public bool pKey; // GAP
        public bool plusKey; // GAP
        public bool qKey; // GAP
        public bool rKey; // GAP
        public bool rightKey; // GAP
        public bool sKey; // GAP
        public bool sevenKey; // GAP
        public bool sixKey; // GAP
        public bool spaceKey; // GAP
        public bool tKey; // GAP
        public bool threeKey; // GAP
        public bool twoKey; // GAP
        public bool uKey; // GAP
        public bool upKey; // GAP
        public bool vKey; // GAP
        public bool wKey; // GAP
        public bool xKey; // GAP
        public bool yKey; // GAP
        public bool zKey; // GAP
        public void Feed(int keyCode, char character) => throw new global::System.NotImplementedException(); // GAP
        public bool GetAnyKey() => throw new global::System.NotImplementedException(); // GAP
    }
}
