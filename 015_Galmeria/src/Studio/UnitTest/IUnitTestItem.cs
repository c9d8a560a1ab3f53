using System;
using System.Collections.Generic;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// NotRunned is the first member and so the default value, meaning a test has not been run.
    /// </summary>
    public enum UnitTestStatusEnum
    {
        NotRunned,
        Success,
        Failed,
        Ignored,
        // Other spellings of the same states, used by the Kit's test runner.
        Succeed = Success,
        Unknown = NotRunned,
    };

    public enum TestMessageType
    {
        None,
        Ok,
        Error,
        // Extra information shown next to a result (the Kit's test-box path).
        InfoExt,
        Warning,
    }
    /// <summary>
    /// A runnable self-test that keeps its latest status and the messages it produced.
    /// </summary>
    public interface IUnitTestItem
    {
        UnitTestStatusEnum UnitTestStat { get; }
        void RunUnitTest();
        String Text { get; set; }
        string TestMessage { get; }
        List<TestMessage> UnitTestMessages { get; set; }
    }

}
