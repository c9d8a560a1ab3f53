/*
 * Declares a property attribute that takes an arbitrary object as its text and stores it in the
 * inherited Text property.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using Galmeria.Acad;
using Galmeria.Studio.NoteCore;
using Microsoft.Win32;
using Galmeria.Reflection;


namespace Galmeria.CAE
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class MarkableAttribute : ItemAttribute
	{
		public MarkableAttribute(object text)
		{
			Text = text;
		}
	}
}
