// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace EdiTools
{
    public class TextureShower : MonoBehaviour
    {
        public void SetUv(int x, int y) => throw new global::System.NotImplementedException(); // GAP
    }
}
