namespace Galmeria.Studio.Expressions
{
	/// <summary>
	/// Type of a symbol; VariableExpression casts it to <see cref="ExpressionReturnValueType"/>, so the
	/// first five members keep the same numbering there (@void is the string type).
	/// </summary>
	public enum SymbolTableObjectsType
	{
		undef,
		@int,
		@bool,
		@void,
		@double,
		NotSupported
	}
}
