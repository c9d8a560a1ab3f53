/*
 * An AcadComplex subtype registered as Ugo type 200001 and hidden from the Ugo editor.
 */
using System;

using Galmeria.Acad;
using Galmeria.Platform;

using SL = System.Windows;

namespace Galmeria.SCS
{
	[UgoType(200001, Text = "Room", Version = version, IsVisibleInUgoEditor = false)]
	public class Room3dComplex : AcadComplex
	{
		public const int version = 2;
	}
}
