/*
 * Bit flags naming view disciplines, which can be combined with bitwise OR.
 */
using System;

namespace Galmeria.RBim.RPlatform.General
{
	[Flags]
	public enum RevitViewDiscipline
	{
		Architectural = 0x1,
		Structural = 0x2,
		Mechanical = 0x4,
		Electrical = 0x8,
		Plumbing = 0x10,
		/// <summary>
		/// 0xFFF sets the low twelve bits, so it includes every other member.
		/// </summary>
		Coordination = 0xFFF
	}
}
