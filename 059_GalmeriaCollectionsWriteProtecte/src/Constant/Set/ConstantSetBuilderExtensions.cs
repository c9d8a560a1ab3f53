/*
 * Copies each element of a ReadOnlySet into a builder's shared HashSet, first rejecting an
 * uninitialized source or a builder already moved to a constant.
 */
using Guard;

namespace Galmeria.Collections.WriteProtected.Constant.Set
{
    public static class ConstantSetBuilderExtensions
    {
	    public static void AddRangeReadOnly<T>(this ConstantSet<T>.Builder setBuilder, Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<T> items)
	    {
		    ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

		    
		    setBuilder.ThrowIfAlreadyMoved();

		    
		    foreach (var item in items)
		    {
			    setBuilder.Add(item);
		    }
	    }
    }
}
