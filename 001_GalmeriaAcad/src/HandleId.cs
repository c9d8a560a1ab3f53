/*
 * Holds a two-part handle as high and low 32-bit words, with value equality, hashing and a null
 * test that all use both words.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;

namespace Galmeria.Acad
{
    [Serializable]
    public struct HandleId
    {
        public uint low;
        public uint high;

        public override string ToString()
        {
            // Prints the high word first, so high 2 and low 7 give "(2,7)".
            return "(" + high + "," + low + ")";
        }

        public bool IsNull { get { return ((low == 0) && (high == 0)); } }

        private bool Equals(HandleId refId)
        {
            return refId.low == low && refId.high == high;
        }

        public static bool operator == (HandleId obj1, HandleId obj2)
        {
            return obj1.Equals(obj2);
        }

        public static bool operator != (HandleId obj1, HandleId obj2)
        {
            return !obj1.Equals(obj2);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != typeof(HandleId)) return false;
            return Equals((HandleId)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiply by 397 wrap without throwing. Low is scaled and high
                // is mixed in by XOR, so swapped words usually hash apart.
                return (low.GetHashCode() * 397) ^ high.GetHashCode();
            }
        }
    }
}
