/*
 * Row object wrapping one IUnitTestItem. Its [UnitTestColumn] properties read the wrapped item on
 * each access, so they follow later changes to the test.
 */
using System;

namespace Galmeria.Studio.UnitTest
{
    public class UnitTestResultRecord
    {
        public UnitTestResultRecord(IUnitTestItem test)
        {
            this.UnitTest = test;
        }

        [UnitTestColumn]
        public String Text
        {
            get
            {
                return this.UnitTest.Text;
            }
        }

        [UnitTestColumn]
        public Boolean Success
        {
            get
            {
                // True only for UnitTestStatusEnum.Success; every other status gives false.
                if (this.UnitTest.UnitTestStat == UnitTestStatusEnum.Success)
                    return true;
                return false;
            }
        }

        [UnitTestColumn]
        public String TestMessage
        {
            get
            {
                return this.UnitTest.TestMessage;
            }
        }

        public override String ToString()
        {
            return this.Text;
        }

        public IUnitTestItem UnitTest { get; private set; }
    }
}
