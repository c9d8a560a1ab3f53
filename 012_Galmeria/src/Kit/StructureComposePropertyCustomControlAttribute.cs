/*
 * Marks a class with the control type to use for it, holding that Type in a settable property
 * given at construction.
 */
using System;

namespace Galmeria.Kit
{
	[AttributeUsage(AttributeTargets.Class)]
	public class StructureComposePropertyCustomControlAttribute : Attribute
	{
		public StructureComposePropertyCustomControlAttribute(Type controlType)
		{
            StructureComposePropertyCustomControlType = controlType;
		}

		public Type StructureComposePropertyCustomControlType { get; set; }
	}
}
