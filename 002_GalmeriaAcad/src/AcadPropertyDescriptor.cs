/*
 * Property descriptors that save the owning object after each value change, for both plain and
 * collection properties.
 */
using Galmeria.Reflection;
using Galmeria.Studio.Utils;

namespace Galmeria.Acad
{
	public class AcadPropertyDescriptor : CustomPropertyDescriptor
	{
		public override void SetValue(object component, object value)
		{
			base.SetValue(component, value);
			// Saving runs after the base write, so the component already holds the new value when
			// changes are persisted.
			AcadTypeDescriptor.SaveChanges(Owner);
		}

		protected override ObjectTypeDescriptor CreateCustomTypeDescriptor(object obj)
		{
			// Nested values get an AcadTypeDescriptor built with the same owner and this
			// descriptor.
			return new AcadTypeDescriptor(Owner, this, obj);
		}

		protected override ObjectTypeDescriptor CreateCustomTypeDescriptor(IItemObject obj)
		{
			return new AcadTypeDescriptor(Owner, this, obj);
		}

		public AcadPropertyDescriptor(IItemProperty prop)
			: base(prop)
		{ }
	}

	public class AcadCollectionPropertyDescriptor : CollectionPropertyDescriptor
	{
		public AcadCollectionPropertyDescriptor(IItemProperty prop)
			: base(prop)
		{ }

		public override void SetValue(object component, object value)
		{
			base.SetValue(component, value);
			AcadTypeDescriptor.SaveChanges(Owner);
		}
	}
}
