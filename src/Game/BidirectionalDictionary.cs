using System.Collections;
using System.Collections.Generic;

namespace Game
{
    // One-to-one pairs (a, b) that can be looked up from either side.
    // A value that is not in the pairs maps to itself (ObfuscationUtil passes characters such as ' ' through).
    internal class BidirectionalDictionary<T> : IEnumerable
    {
        private readonly Dictionary<T, T> aToB = new Dictionary<T, T>();
        private readonly Dictionary<T, T> bToA = new Dictionary<T, T>();

        public void Add(T a, T b)
        {
            aToB.Add(a, b);
            bToA.Add(b, a);
        }

        public T GetA(T b)
        {
            return bToA.TryGetValue(b, out T a) ? a : b;
        }

        public T GetB(T a)
        {
            return aToB.TryGetValue(a, out T b) ? b : a;
        }

        public IEnumerator GetEnumerator()
        {
            return aToB.GetEnumerator();
        }
    }
}
