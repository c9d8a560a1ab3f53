/*
 * Identifies an object by pairing a HandleId with a paper id. It gives value equality, hashing and
 * an ordering that groups ids by paper first. Equality and hashing use both fields, while the null
 * test looks only at the handle.
 */
using System;

namespace Galmeria.Acad
{
    [Serializable]
    public struct GlobalId : IComparable<GlobalId>
    {
        public HandleId handle;
        public int paperId;

        /// <summary>
        /// A zero handle is enough, so an id with a zero handle but paperId 5 reports IsNull yet is
        /// not == Null.
        /// </summary>
        public bool IsNull { get { return handle.IsNull; } }

        /// <summary>
        /// The id of no object, as ObjectId.Null.
        /// </summary>
        public static GlobalId Null
        {
            get { return new GlobalId(); }
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (handle.GetHashCode() * 397) ^ paperId;
            }
        }

        private bool Equals(GlobalId refId)
        {
            return refId.handle.Equals(handle) && refId.paperId == paperId;
        }

        public static bool operator ==(GlobalId obj1, GlobalId obj2)
        {
            return obj1.Equals(obj2);
        }

        public static bool operator !=(GlobalId obj1, GlobalId obj2)
        {
            return !obj1.Equals(obj2);
        }

        public int CompareTo(GlobalId other)
        {
            // Orders by paperId, then by handle high, then by low; for example (paper 1, high 9)
            // sorts before (paper 2, high 0).
            int res = paperId.CompareTo(other.paperId);
            if (res != 0)
                return res;

            res = handle.high.CompareTo(other.handle.high);
            if (res != 0)
                return res;

            return handle.low.CompareTo(other.handle.low);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != typeof(GlobalId)) return false;
            return Equals((GlobalId)obj);
        }
    }
}
