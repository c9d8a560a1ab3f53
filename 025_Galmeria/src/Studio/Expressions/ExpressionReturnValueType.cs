namespace Galmeria.Studio.Expressions
{
	/// <summary>
	/// Type of the value an expression yields; numbered as <see cref="SymbolTableObjectsType"/>.
	/// </summary>
	public enum ExpressionReturnValueType
	{
		undef,
		@int,
		@bool,
		@string,
		@double
	}
}
