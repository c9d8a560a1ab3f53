/*
 * Repeatable class-level item attribute that names the schema of a sub-pattern.
 */
using System;
using Galmeria.Reflection;

namespace Galmeria.Studio.DocCore
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class DocSubPatternAttribute : ItemAttribute
	{
		public string SchemaName { get; set; }
	}
}
