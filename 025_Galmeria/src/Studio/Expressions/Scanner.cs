/*
 * Reads the whole stream into a string up front, then cuts it into tokens on demand, one per Scan
 * call. Each token records its position, a one-based line and a zero-based column for the parser's
 * error messages. Besides the position, the only state kept between calls is whether an operand is
 * expected, and this decides whether '<' opens a variable or is a comparison.
 */
using System.IO;
using System.Text;

namespace Galmeria.Studio.Expressions
{
	/// <summary>
	/// Splits the expression text into tokens (see the grammar in <see cref="Parser"/>).
	/// </summary>
	class Scanner
	{
		private readonly string text;
		private int pos;
		private int col;
		private int line = 1;
		/// <summary>
		/// Starts true, so a text opening with '&lt;' reads a variable. In &lt;a&gt; &lt; &lt;b&gt;
		/// the first '&lt;' opens variable a. The second follows an operand and scans as lt, and
		/// the third follows lt and opens b.
		/// </summary>
		private bool operandExpected = true;

		public Scanner(Stream s)
		{
			var buffer = new UTF8Buffer(new Buffer(s));
			var sb = new StringBuilder();
			// Each decoded value is taken as one char until Buffer.EOF, which lies just past the
			// char range.
			for (int ch = buffer.Read(); ch != Buffer.EOF; ch = buffer.Read())
			{
				sb.Append((char)ch);
			}
			this.text = sb.ToString();
		}

		public Token Scan()
		{
			while (this.pos < this.text.Length && char.IsWhiteSpace(this.text[this.pos]))
			{
				if (this.text[this.pos] == '\n')
				{
					this.line++;
					// Set to -1 so that the NextCh below puts the next line's first character at
					// column 0.
					this.col = -1;
				}
				this.NextCh();
			}

			var t = new Token { pos = this.pos, col = this.col, line = this.line };
			int start = this.pos;
			char ch = this.pos < this.text.Length ? this.text[this.pos] : '\0';
			char next = this.pos + 1 < this.text.Length ? this.text[this.pos + 1] : '\0';

			// At the end val comes out empty, and every later call returns EOF again.
			if (this.pos >= this.text.Length)
			{
				t.kind = TokenKind.EOF;
			}
			else if (char.IsDigit(ch))
			{
				t.kind = TokenKind.number;
				while (this.pos < this.text.Length && char.IsDigit(this.text[this.pos]))
				{
					this.NextCh();
				}
				// Either decimal separator is taken, as DoubleParser reads both.
				if (this.pos + 1 < this.text.Length && (this.text[this.pos] == '.' || this.text[this.pos] == ',') && char.IsDigit(this.text[this.pos + 1]))
				{
					// For example, "1,5" becomes one real token. In "1." the number stops at "1",
					// and the dot is then scanned as a noSym.
					t.kind = TokenKind.real;
					this.NextCh();
					while (this.pos < this.text.Length && char.IsDigit(this.text[this.pos]))
					{
						this.NextCh();
					}
				}
			}
			else if (char.IsLetter(ch) || ch == '_')
			{
				while (this.pos < this.text.Length && (char.IsLetterOrDigit(this.text[this.pos]) || this.text[this.pos] == '_'))
				{
					this.NextCh();
				}
				switch (this.text.Substring(start, this.pos - start).ToLowerInvariant())
				{
					case "true": t.kind = TokenKind.@true; break;
					case "false": t.kind = TokenKind.@false; break;
					case "and": t.kind = TokenKind.and; break;
					case "or": t.kind = TokenKind.or; break;
					// Keywords match in any case ("And", "TRUE"). Any other bare word is noSym,
					// since variable names appear only between '<' and '>'.
					default: t.kind = TokenKind.noSym; break;
				}
			}
			else if (ch == '\'' || ch == '"' || (ch == '<' && this.operandExpected))
			{
				// A string runs to the same quote. Where an operand is expected "<" opens a variable,
				// which runs to the next ">" as in the masks (MaskPart.ParseMask); after an operand
				// "<" is the comparison.
				int end = this.text.IndexOf(ch == '<' ? '>' : ch, this.pos + 1);
				// With no closing character the token is noSym and takes the rest of the text, so
				// the next Scan returns EOF.
				t.kind = end < 0 ? TokenKind.noSym : ch == '<' ? TokenKind.variable : TokenKind.str;
				this.Skip((end < 0 ? this.text.Length : end + 1) - this.pos);
			}
			else
			{
				this.Operator(t, ch, next);
			}

			t.val = this.text.Substring(start, this.pos - start);
			// After an operand (TokenKind lists them from number to @false) or ")" an operator follows.
			this.operandExpected = !(t.kind >= TokenKind.number && t.kind <= TokenKind.@false || t.kind == TokenKind.rpar);
			// Only a variable loses its enclosing characters, so <a b> gives a b; a str token's
			// val keeps its quotes.
			if (t.kind == TokenKind.variable)
			{
				t.val = t.val.Substring(1, t.val.Length - 2);
			}
			return t;
		}

		private void Operator(Token t, char ch, char next)
		{
			int length = 1;
			switch (ch)
			{
				case '+': t.kind = TokenKind.plus; break;
				case '-': t.kind = TokenKind.minus; break;
				case '*': t.kind = TokenKind.times; break;
				case '/': t.kind = TokenKind.div; break;
				case '%': t.kind = TokenKind.mod; break;
				case '(': t.kind = TokenKind.lpar; break;
				case ')': t.kind = TokenKind.rpar; break;
				// Both '=' and '==' give eq. A lone '!', '&' or '|' is a one-character noSym.
				case '=': t.kind = TokenKind.eq; length = next == '=' ? 2 : 1; break;
				case '<': t.kind = next == '=' ? TokenKind.lte : TokenKind.lt; length = next == '=' ? 2 : 1; break;
				case '>': t.kind = next == '=' ? TokenKind.gte : TokenKind.gt; length = next == '=' ? 2 : 1; break;
				case '!': t.kind = next == '=' ? TokenKind.neq : TokenKind.noSym; length = next == '=' ? 2 : 1; break;
				case '&': t.kind = next == '&' ? TokenKind.and : TokenKind.noSym; length = next == '&' ? 2 : 1; break;
				case '|': t.kind = next == '|' ? TokenKind.or : TokenKind.noSym; length = next == '|' ? 2 : 1; break;
				// Any other character is a noSym consumed on its own, so scanning continues after
				// it.
				default: t.kind = TokenKind.noSym; break;
			}
			this.Skip(length);
		}

		private void Skip(int count)
		{
			for (int i = 0; i < count; i++)
			{
				this.NextCh();
			}
		}

		private void NextCh()
		{
			this.pos++;
			this.col++;
		}
	}
}
