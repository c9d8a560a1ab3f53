namespace Galmeria.Studio.Expressions
{
	/// <summary>
	/// Token kinds of the expression language (see the grammar in <see cref="Parser"/>).
	/// </summary>
	enum TokenKind
	{
		EOF,
		number,     // 12
		real,       // 1.5 or 1,5
		str,        // 'text' or "text"
		variable,   // <name>
		@true,
		@false,
		and,        // and, &&
		or,         // or, ||
		plus,
		minus,
		times,
		div,
		mod,
		eq,         // =, ==
		neq,        // !=
		lt,
		gt,
		lte,
		gte,
		lpar,
		rpar,
		noSym       // anything else
	}
}
