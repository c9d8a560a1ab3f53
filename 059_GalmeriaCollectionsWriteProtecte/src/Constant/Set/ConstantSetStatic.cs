using System.CodeDom.Compiler;

namespace Galmeria.Collections.WriteProtected.Constant.Set
{
	/// <summary>
	/// Non-generic entry point to the builders of <see cref="ConstantSet{T}" />
	/// (the counterpart of the static ConstantList; model: 004's ConstantSet.cs).
	/// </summary>
	[GeneratedCode("T4", "unknown")]
	public static class ConstantSet
	{
		public static ConstantSet<T>.Builder CreateBuilder<T>(int capacity = 0)
			=> ConstantSet<T>.CreateBuilder(capacity);

		public static ConstantSet<T>.Builder CreateBuilder<T>(IEqualityComparer<T> comparer)
			=> ConstantSet<T>.CreateBuilder(comparer);
	}
}
