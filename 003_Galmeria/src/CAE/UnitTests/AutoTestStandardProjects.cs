/*
 * Runs the sample-project comparison, forwards every message to the test log, then fails unless
 * TestSamples returned true.
 */
using Galmeria.CAE.AutoTest;
using Galmeria.Studio.UnitTest;
using System.Collections.Generic;

namespace Galmeria.CAE.UnitTests
	{
	[CwTestClass(SettingsControlType = typeof(CompareSettingsControl))]
	public class AutoTestStandardProjects
		{
		[CwTest, CwDispatcherInvoke]
		public void AutoTestStandardProjectsCheck()
			{
			List<TestMessage> messages;
			bool ok = Test.TestSamples(out messages);
			foreach (TestMessage msg in messages)
				{
				Assert.Message(msg);
				}
			Assert.True(ok);
			}
		}
	}
