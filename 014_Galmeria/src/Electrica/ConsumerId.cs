/*
 * Identifies a consumer by object id plus consumer number. A Uniq flag marks an id that equals
 * nothing, not even an identical copy.
 */
namespace Galmeria.Electrica
{
	using System;

	using Galmeria.Acad;

	public struct ConsumerId : IComparable<ConsumerId>
	{
		public GlobalId ObjId;
		public int ConsId;
		public bool Uniq;
		public ConsumerId(bool uniqVal)
		{
			ObjId = new GlobalId();
			ConsId = 0;
			Uniq = uniqVal;
		}
		public ConsumerId(GlobalId objId, int consId)
		{
			ObjId = objId;
			ConsId = consId;
			Uniq = false;
		}

		public bool IsNull
		{
			get { return ObjId.IsNull; }
		}

		/// <summary>
		/// The hash uses only ConsId, so ids that differ only in ObjId share a hash value.
		/// </summary>
		public override int GetHashCode()
		{
			return ConsId.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// If either side is Uniq the result is false. Otherwise both ObjId and ConsId must
			// match.
			var x = (ConsumerId) obj;
			if (x.Uniq)
			   return false;
			if (Uniq)
				return false;
			if (ObjId != x.ObjId)
				return false;
			if (ConsId != x.ConsId)
				return false;
			return true;
		}

		public static bool operator == (ConsumerId obj1,ConsumerId obj2)
		{
			return obj1.Equals(obj2);
		}

		public static bool operator !=(ConsumerId obj1, ConsumerId obj2)
		{
			return !obj1.Equals(obj2);
		}

		int IComparable<ConsumerId>.CompareTo(ConsumerId other)
		{
			// Unique ids sort before the rest; two unique ids compare as equal in order.
			if(Uniq)
				return other.Uniq ? 0 : -1;
			if(other.Uniq)
				return 1;
			// Non-unique ids are ordered by ObjId first, then by ConsId.
			var res = ObjId.CompareTo(other.ObjId);
			if (res != 0)
				return res;
			return ConsId.CompareTo(other.ConsId);

		}
	}
}
