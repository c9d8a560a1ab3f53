/*
 * A tree item for one value of an enumeration, shown with a fixed image. Name and Text are
 * overridden only to carry display attributes, and ToString returns Text.
 */
using System.Drawing;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Platform;

namespace Galmeria.Data
{
	class EnumValueItem : Item
	{
		public EnumValueItem()
		{
			Image = Images.I2724;
		}

		[Property(Text = "Имя")]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}
		[Property(Text = "Наименование")]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		public override string ToString()
		{
		  return Text;
		}
	}
}
