/*
 * Cursor kinds, where WaitCursor equals Wait, plus a service whose SetCursor returns an
 * IDisposable.
 */
using System;

namespace Galmeria.Utils
{
	public enum BvCursors
	{
		Wait,
		Default,
		// Another spelling of Wait (024, 014).
		WaitCursor = Wait
	}

	public interface IBvCursor
	{
		IDisposable SetCursor(BvCursors cursor);
	}
}
