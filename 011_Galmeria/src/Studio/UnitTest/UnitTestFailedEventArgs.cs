/*
 * Carries the failed test and its exception to UnitTestFailed handlers. The exception may be null,
 * and OnUnitTestFailed then records just "Failed".
 */
using System;

namespace Galmeria.Studio.UnitTest
{
    public class UnitTestFailedEventArgs : EventArgs
    {
        public UnitTestFailedEventArgs(UnitTestItem unitTest, Exception exception)
        {
            UnitTest = unitTest;
            Exception = exception;
        }

        public UnitTestItem UnitTest { get; private set; }

        public Exception Exception { get; private set; }
    }
}
