// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal class BidirectionalDictionary<T> : IEnumerable
    {
        public void Add(T a, T b) => throw new global::System.NotImplementedException(); // GAP
        public T GetA(T b) => throw new global::System.NotImplementedException(); // GAP
        public T GetB(T a) => throw new global::System.NotImplementedException(); // GAP
        public IEnumerator GetEnumerator() => throw new global::System.NotImplementedException(); // GAP
    }
}
