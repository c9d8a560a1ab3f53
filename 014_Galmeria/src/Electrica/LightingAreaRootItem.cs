/*
 * Tree group node with a fixed caption and the building icon, holding no state of its own.
 */
using System;
using Galmeria.Studio.Tree;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.Electrica {
	/// <summary>
	/// Группа зон освещения
	/// </summary>
	public class LightingAreaRootItem : ItemComposite
	{  
		public override string Text
		{
			get
			{
				return "Зоны освещения";
			}
		}  

        public override Enum Image
		{
			get
			{
				return Galmeria.ObjectLib.WireCommon.Images.Building;
			}
		}             
	}
}
