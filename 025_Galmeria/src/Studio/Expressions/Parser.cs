using System.Collections.Generic;

namespace Galmeria.Studio.Expressions
{
	/// <summary>
	/// Recursive-descent parser of the expression language; builds the expression tree and reports
	/// syntax and type errors in <see cref="Errors"/>. Grammar (lowest precedence first):
	/// <code>
	/// Expr    = AndExpr { ("or" | "||") AndExpr } .
	/// AndExpr = RelExpr { ("and" | "&amp;&amp;") RelExpr } .
	/// RelExpr = AddExpr [ ("=" | "==" | "!=" | "&lt;" | "&gt;" | "&lt;=" | "&gt;=") AddExpr ] .
	/// AddExpr = MulExpr { ("+" | "-") MulExpr } .
	/// MulExpr = Factor { ("*" | "/" | "%") Factor } .
	/// Factor  = variable | number | real | str | "true" | "false" | "-" Factor | "(" Expr ")" .
	/// variable = "&lt;" name "&gt;"   (a symbol of the table; after an operand "&lt;" is the comparison)
	/// number = digits; real = digits ("." | ",") digits; str = 'text' | "text"
	/// </code>
	/// Arithmetic takes numbers, "+" also joins when its left operand is a string; int with double
	/// gives double. Comparisons take numbers, "and"/"or" take bools, "="/"!=" take anything.
	/// </summary>
	class Parser
	{
		private const int minErrDist = 2;

		private readonly Scanner scanner;
		private Token t;   // last recognized token
		private Token la;  // lookahead token
		private int errDist = minErrDist;

		public Parser(Scanner scanner)
		{
			this.scanner = scanner;
			this.Tab = new SymbolTable(this);
		}

		public SymbolTable Tab { get; }

		public List<string> Errors { get; } = new List<string>();

		public Expression Parse()
		{
			this.la = new Token();
			this.Get();
			Expression e = this.Expr();
			this.Expect(TokenKind.EOF);
			return e;
		}

		public void SemErr(string msg)
		{
			this.Errors.Add(string.Format("-- line {0} col {1}: {2}", this.t.line, this.t.col, msg));
		}

		private void SynErr(string msg)
		{
			// Errors closer than minErrDist tokens to the last one are follow-ups and not reported.
			if (this.errDist >= minErrDist)
			{
				this.Errors.Add(string.Format("-- line {0} col {1}: {2}", this.la.line, this.la.col, msg));
			}
			this.errDist = 0;
		}

		private void Get()
		{
			this.t = this.la;
			this.la = this.scanner.Scan();
			this.errDist++;
			if (this.la.kind == TokenKind.noSym)
			{
				this.SynErr("invalid symbol \"" + this.la.val + "\"");
			}
		}

		private void Expect(TokenKind kind)
		{
			if (this.la.kind == kind)
			{
				this.Get();
			}
			else
			{
				this.SynErr((kind == TokenKind.rpar ? "\")\"" : "end of expression") + " expected");
			}
		}

		private Expression Expr()
		{
			Expression e = this.AndExpr();
			while (this.la.kind == TokenKind.or)
			{
				this.Get();
				e = this.Boolean(BooleanExpression.Operations.or, e, this.AndExpr());
			}
			return e;
		}

		private Expression AndExpr()
		{
			Expression e = this.RelExpr();
			while (this.la.kind == TokenKind.and)
			{
				this.Get();
				e = this.Boolean(BooleanExpression.Operations.and, e, this.RelExpr());
			}
			return e;
		}

		private Expression RelExpr()
		{
			Expression e = this.AddExpr();
			BooleanExpression.Operations op;
			switch (this.la.kind)
			{
				case TokenKind.eq: op = BooleanExpression.Operations.eq; break;
				case TokenKind.neq: op = BooleanExpression.Operations.neq; break;
				case TokenKind.lt: op = BooleanExpression.Operations.lt; break;
				case TokenKind.gt: op = BooleanExpression.Operations.gt; break;
				case TokenKind.lte: op = BooleanExpression.Operations.lte; break;
				case TokenKind.gte: op = BooleanExpression.Operations.gte; break;
				default: return e;
			}
			this.Get();
			return this.Boolean(op, e, this.AddExpr());
		}

		private Expression AddExpr()
		{
			Expression e = this.MulExpr();
			while (this.la.kind == TokenKind.plus || this.la.kind == TokenKind.minus)
			{
				var op = this.la.kind == TokenKind.plus ? ArithmeticExpression.Operations.plus : ArithmeticExpression.Operations.minus;
				this.Get();
				e = this.Arithmetic(op, e, this.MulExpr());
			}
			return e;
		}

		private Expression MulExpr()
		{
			Expression e = this.Factor();
			while (this.la.kind == TokenKind.times || this.la.kind == TokenKind.div || this.la.kind == TokenKind.mod)
			{
				var op = this.la.kind == TokenKind.times ? ArithmeticExpression.Operations.times
					: this.la.kind == TokenKind.div ? ArithmeticExpression.Operations.div : ArithmeticExpression.Operations.mod;
				this.Get();
				e = this.Arithmetic(op, e, this.Factor());
			}
			return e;
		}

		private Expression Factor()
		{
			switch (this.la.kind)
			{
				case TokenKind.variable:
					this.Get();
					SymbolTableObject obj = this.Tab.Find(this.t.val);
					if (obj.Type == SymbolTableObjectsType.undef || obj.Type == SymbolTableObjectsType.NotSupported)
					{
						this.SemErr("undefined variable <" + this.t.val + ">");
					}
					return new VariableExpression(obj);
				case TokenKind.number:
					this.Get();
					// Too long for int: kept as double.
					return new PrimitiveExpression(this.t.val, int.TryParse(this.t.val, out _) ? ExpressionReturnValueType.@int : ExpressionReturnValueType.@double);
				case TokenKind.real:
					this.Get();
					return new PrimitiveExpression(this.t.val, ExpressionReturnValueType.@double);
				case TokenKind.str:
					this.Get();
					return new PrimitiveExpression(this.t.val, ExpressionReturnValueType.@string);
				case TokenKind.@true:
				case TokenKind.@false:
					this.Get();
					return new PrimitiveExpression(this.t.val, ExpressionReturnValueType.@bool);
				case TokenKind.minus:
					// Negation is written as 0 - Factor.
					this.Get();
					return this.Arithmetic(ArithmeticExpression.Operations.minus, new PrimitiveExpression("0", ExpressionReturnValueType.@int), this.Factor());
				case TokenKind.lpar:
					this.Get();
					Expression e = this.Expr();
					this.Expect(TokenKind.rpar);
					return e;
				default:
					this.SynErr("invalid Factor");
					return new PrimitiveExpression(null, ExpressionReturnValueType.undef);
			}
		}

		private Expression Arithmetic(ArithmeticExpression.Operations op, Expression left, Expression right)
		{
			var e = new ArithmeticExpression { Operation = op, LeftOperand = left, RightOperand = right };
			if (!Typed(left, right) || (op == ArithmeticExpression.Operations.plus && left.ReturnValueType == ExpressionReturnValueType.@string))
			{
				return e;
			}
			if (!IsNumber(left) || !IsNumber(right))
			{
				this.SemErr("number expected");
			}
			else if (right.ReturnValueType == ExpressionReturnValueType.@double)
			{
				e.ReturnValueType = ExpressionReturnValueType.@double;
			}
			return e;
		}

		private Expression Boolean(BooleanExpression.Operations op, Expression left, Expression right)
		{
			var e = new BooleanExpression { Operation = op, LeftOperand = left, RightOperand = right };
			if (!Typed(left, right))
			{
				return e;
			}
			if (op == BooleanExpression.Operations.and || op == BooleanExpression.Operations.or)
			{
				if (left.ReturnValueType != ExpressionReturnValueType.@bool || right.ReturnValueType != ExpressionReturnValueType.@bool)
				{
					this.SemErr("bool expected");
				}
			}
			else if (op != BooleanExpression.Operations.eq && op != BooleanExpression.Operations.neq && (!IsNumber(left) || !IsNumber(right)))
			{
				this.SemErr("number expected");
			}
			return e;
		}

		/// <summary>
		/// False when an operand is undef: its error has been reported already.
		/// </summary>
		private static bool Typed(Expression left, Expression right)
		{
			return left.ReturnValueType != ExpressionReturnValueType.undef && right.ReturnValueType != ExpressionReturnValueType.undef;
		}

		private static bool IsNumber(Expression e)
		{
			return e.ReturnValueType == ExpressionReturnValueType.@int || e.ReturnValueType == ExpressionReturnValueType.@double;
		}
	}
}
