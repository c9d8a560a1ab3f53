using System.Collections.Generic;

using Galmeria.Kit;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    /// <summary>
    /// Extends the non-generic IEnumerable, so foreach yields object and each item must be cast to
    /// Link.
    /// </summary>
    public interface ILinks : System.Collections.IEnumerable
	{
		Link this[int index] { get; }
		int Count { get; }
		int Add(Link link);
		void Remove(Link link);
	}
}
