/*
 * Each call asserts the flag and then flips it in finally, so on one instance the results
 * alternate: the first call fails (false) and the second passes.
 */
using Galmeria.Studio.UnitTest;
using System.CodeDom.Compiler;

namespace Studio.UnitTest.Test
{
    public class UnitTestParentChangeState
    {
        private bool _testPass;

        [CwTest]
        public void CheckParentChangeState()
        {
            try
            {
                Assert.True(_testPass);
            }
            finally
            {
                _testPass = !_testPass;
            }
        }
    }
}
