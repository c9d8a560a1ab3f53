/*
 * Declares an attribute class that has no members except its parameterless constructor, so it
 * works as a marker.
 */
using System;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;

namespace Galmeria.Data.Forms
{
	public class NotShowOnKitStructTabViewerAttribute : Attribute
	{
		public NotShowOnKitStructTabViewerAttribute()
		{
		}
	}
}
