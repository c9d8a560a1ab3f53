/*
 * Test that instantiates every non-interface Window type in the loaded assemblies. It fails if any
 * of them has a MinHeight or MinWidth of zero or less.
 */
using System;
using System.Windows;
using Galmeria.Studio.UnitTest;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
	[CwTestClass]
	class UnitTestWindowHasMinSize
	{
        [CwTest]
        [CwDispatcherInvoke]
		public void CheckMinSize()
		{
			var failed=false;
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// Only assemblies whose full name starts with "Galmeria" are scanned.
				if (!assembly.FullName.StartsWith("Galmeria"))
					continue;

				foreach (var type in assembly.GetTypes())
				{
					if (type.IsInterface) continue;

					if (!typeof(Window).IsAssignableFrom(type)) continue;

					Window w = null;
					try
					{
						// Types that cannot be built with a public parameterless constructor throw
						// here. They are reported as errors but do not fail the test.
						w = Activator.CreateInstance(type) as Window;
					}
					catch (Exception exp)
					{
						Assert.Message(new TestMessage(type + ":" + Environment.NewLine + exp, TestMessageType.Error));
					}

					if (w == null) continue;

					if (w.MinHeight<=0 || w.MinWidth<=0)
					{
						failed = true;
						Assert.Message(new TestMessage(string.Format("Fail: {0}", type.FullName), TestMessageType.Error));
					}
				}
			}

			Assert.False(failed, "Проверка что минимальный размер у окон задан не прошла");
		}
	}
}
