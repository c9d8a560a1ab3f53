namespace Galmeria.Studio.Expressions
{
	/// <summary>
	/// One scanned token. Tokens are chained through next rather than held in a collection.
	/// </summary>
	class Token
	{  
		public TokenKind kind; // token kind
		public int pos;        // token position in the source text (starting at 0)
		public int col;        // token column (starting at 0)
		public int line;       // token line (starting at 1)
		public string val;     // token value
		public Token next;     // tokens are kept in a linked list
	}
}
