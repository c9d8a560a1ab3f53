/*
 * Has the version name manager write its registration check report to a timestamped temp file. The
 * test passes only when that file is empty.
 */
using Galmeria.Acad;
using Galmeria.Studio.UnitTest;
using System;
using System.IO;

namespace Galmeria.CAE.UnitTests
	{
	[CwTestClass]
	public class AutoTestVersionNames
		{
		[CwTest]
		public void AutoTestVersionNamesCheck()
			{
			string path = Path.Combine(
				Path.GetTempPath(),
				string.Format("do_errors{0}.txt", DateTime.Now.ToString("dd.MM.yyyy_hh.mm")));
			ToolwareModule.AcadServices.VersionNameMgr.CheckRegisteredData(path);
			StreamReader reader = File.OpenText(path);
			string result = reader.ReadToEnd();
			// Nonempty content is reported as one error message before the assert fails.
			if (result.Length != 0)
				{
				Assert.Message(new TestMessage(result, TestMessageType.Error));
				}
			Assert.True(result.Length == 0);
			}
		}
	}
