/*
 * Attribute for a single field that carries one default value of any type.
 */
using System;
using Galmeria.Studio.Utils;

namespace Galmeria.Settings
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple=false)]
	public class GenericEnumSettingsDefaultValueAttribute : Attribute
	{
		public object Value
		{
			get;
			set;
		}
	}
}
