/*
 * Holds three brushes: black, the system window colour and white. Each is built once with the
 * object, and its property returns that same instance on every read.
 */
using Galmeria.Studio.Drawing;
using Galmeria.Utils;
using static GalvaRio.Utils;

namespace Galmeria.Electrica
{
	internal class DrawBrushes : IDrawBrushes
	{
		public IDrawBrush Black { get { return _black; } }
		public IDrawBrush Window { get { return _window; } }
		public IDrawBrush White { get { return _white; } }

		private readonly IDrawBrush _black = new DrawBrush(CwColors.Black);
		private readonly IDrawBrush _window = new DrawBrush(SystemColors.WindowColor);
		private readonly IDrawBrush _white = new DrawBrush(CwColors.White);
	}
}
