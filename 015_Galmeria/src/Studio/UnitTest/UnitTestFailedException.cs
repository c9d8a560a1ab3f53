/*
 * Carries a unit-test failure as an exception, optionally holding the expected and actual values
 * as strings. The two-value constructor passes an empty message to the three-argument one, so the
 * report that UnitTestFailedMessage builds starts directly with the expected/actual lines.
 */
using System;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// 单元测试失败异常
    /// </summary>
    public class UnitTestFailedException : Exception
    {
        /// <summary>
        /// Only the three-argument constructor, directly or through the two-value one, sets these
        /// fields. With any other constructor they stay null, and the report prints them as empty
        /// text.
        /// </summary>
        private string _expected;
        private string _butWas;

        /// <summary>
        /// 预期值
        /// </summary>
        public string Expected
        {
            get { return _expected; }
        }

        /// <summary>
        /// 实际值
        /// </summary>
        public string ButWas
        {
            get { return _butWas; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UnitTestFailedException()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="message">失败信息</param>
        public UnitTestFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="expected">预期值</param>
        /// <param name="butwas">实际值</param>
        public UnitTestFailedException(string expected, string butwas)
            : this("", expected, butwas)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="message">失败信息</param>
        /// <param name="expected">预期值</param>
        /// <param name="butwas">实际值</param>
        public UnitTestFailedException(string message, string expected, string butwas)
            : base(message)
        {
            _expected = expected;
            _butWas = butwas;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="message">失败信息</param>
        /// <param name="exception">发生的异常</param>
        public UnitTestFailedException(string message, Exception exception)
            : base(message, exception)
        {
        }

        /// <summary>
        /// 以string对象返回异常消息
        /// </summary>
        /// <returns>string</returns>
        public string UnitTestFailedMessage
        {
            get
            {
                string toreturn = Message;
                // A non-empty message becomes its own first line. For example, "sum" with expected
                // "3" and actual "4" gives "sum\nExpected: 3\nBut was: 4".
                if (!String.IsNullOrEmpty(toreturn))
                {
                    toreturn = toreturn + "\n";
                }
                else
                {
                    // An empty or null message leaves no leading newline, so the report begins at
                    // "Expected: ".
                    toreturn = "";
                }

                toreturn = toreturn + "Expected: " + _expected + "\nBut was: " + _butWas;

                return toreturn;
            }
        }
    }
}
