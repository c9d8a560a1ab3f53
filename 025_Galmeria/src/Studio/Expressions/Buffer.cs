using System.IO;

namespace Galmeria.Studio.Expressions
{
	/// <summary>
	/// Byte source of the <see cref="Scanner"/>; <see cref="UTF8Buffer"/> decodes it into characters.
	/// </summary>
	class Buffer
	{
		public const int EOF = char.MaxValue + 1;

		private Stream stream;

		public Buffer(Stream s)
		{
			this.stream = s;
		}

		protected Buffer(Buffer b)
		{
			this.stream = b.stream;
			b.stream = null;
		}

		public virtual int Read()
		{
			int b = this.stream.ReadByte();
			return b < 0 ? EOF : b;
		}
	}
}
