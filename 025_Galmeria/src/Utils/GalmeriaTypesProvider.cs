/*
 * Filters the assemblies loaded in the current AppDomain. One filter keeps those whose simple name
 * starts with Galmeria., except Galmeria.Xceed*; another keeps every non-resource assembly outside
 * the excluded prefixes. GetTypes flattens the types of the first set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galmeria.Utils
{
	public static class GalmeriaTypesProvider
	{
		private static readonly string[] ExceptAssemblies = { "Microsoft.", "System.", "MapiBaseTypes" };

		public static IEnumerable<Type> GetTypes()
		{
			// SelectMany is lazy, so an exception from Assembly.GetTypes surfaces only when the
			// caller iterates.
			return GetGalmeriaAssemblies().SelectMany(a =>
			{
				try
				{
					return a.GetTypes();
				}
				catch (Exception exception)
				{
					throw exception;
				}
			});
		}

		public static IEnumerable<Assembly> GetGalmeriaAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies().Where(a => a?.GetName().Name?.StartsWith("Galmeria.", StringComparison.Ordinal) == true && a.GetName().Name?.StartsWith("Galmeria.Xceed", StringComparison.Ordinal) == false);
		}

		public static IEnumerable<Assembly> GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies()
				.Where(assembly => assembly != null &&
													 !assembly.FullName.Contains(".resources") &&
													 !ExceptAssemblies.Any(ea => assembly.FullName.StartsWith(ea, StringComparison.Ordinal)));
		}
	}
}
