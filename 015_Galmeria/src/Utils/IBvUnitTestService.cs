/*
 * Runs unit tests, optionally in silent mode, and returns result records; both test-box paths are
 * settable.
 */
using System.Collections.Generic;
using Galmeria.Studio.UnitTest;

namespace Galmeria.Utils
{
	public interface IBvUnitTestService
	{
		string TestBoxPath { get; set; }
		string DefaultTestBoxPath { get; set; }
		List<UnitTestResultRecord> Run(bool silent);
	}
}
