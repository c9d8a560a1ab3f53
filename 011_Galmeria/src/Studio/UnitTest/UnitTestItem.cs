/*
 * Wraps one reflected test method as a tree node under a UnitTestGroopItem, which supplies the
 * target instance, the class and an optional dispatcher. RunUnitTest first checks for a
 * CwIgnoreAttribute on the method, then on the class. It then invokes the method either directly
 * or through the parent's dispatcher, maps the outcome to a status and an event, tells the parent
 * to update, and refreshes the image. TestMessage and TextMessage join the collected
 * UnitTestMessages in two different formats.
 */
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Studio.Tree;
using System;
using Galmeria.Studio.Utils;
using System.Reflection;
using System.Text;

namespace Galmeria.Studio.UnitTest
{
    public class UnitTestItem : ItemComposite, IUnitTestItem
    {
        /// <summary>
        /// _methDeleg is handed to the dispatcher. _invokeExc carries any exception back out of
        /// that call, because InvokeMeth catches it on the dispatcher side.
        /// </summary>
        private Action _methDeleg;
        private Exception _invokeExc;
        #region Properties
        public string TestMessage
        {
            get
            {
                // Puts a newline only between messages, with none at the end. An empty list gives
                // an empty string.
                string msg = string.Empty;
                foreach (TestMessage mess in UnitTestMessages)
                {
                    if (!string.IsNullOrEmpty(msg))
                        msg += Environment.NewLine;

                    msg += mess.ToString();
                }
                return msg;
            }
        }
        public UnitTestStatusEnum UnitTestStat { get; private set; } // Статус теста
        public MethodInfo UnitTestMethod { get; private set; } // Метод 
        public bool DispatcherInvoke { get; set; }
        #endregion Properties
        #region Constructors
        public UnitTestItem(MethodInfo methodInfo)
        {
            UnitTestStat = UnitTestStatusEnum.Unknown;
            DispatcherInvoke = false;
            UnitTestMessages = new List<TestMessage>();
            UnitTestMethod = methodInfo;
            _methDeleg = InvokeMeth;
        }
        #endregion Constructors 

        public List<TestMessage> UnitTestMessages { get; set; }
        
        #region Events
        public event EventHandler UnitTestStarted;
        public void InvokeUnitTestStarted(EventArgs e)
        {
            EventHandler handler = UnitTestStarted;
            if (handler != null) handler(this, e);
        }

        public event EventHandler UnitTestSucceeded;
        public void InvokeUnitTestSucceeded(EventArgs e)
        {
            EventHandler handler = UnitTestSucceeded;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<UnitTestIgnoredEventArgs> UnitTestIgnored;
        public void InvokeUnitTestIgnored(UnitTestIgnoredEventArgs e)
        {
            EventHandler<UnitTestIgnoredEventArgs> handler = UnitTestIgnored;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<UnitTestFailedEventArgs> UnitTestFailed;
        public void InvokeUnitTestFailed(UnitTestFailedEventArgs e)
        {
            EventHandler<UnitTestFailedEventArgs> handler = UnitTestFailed;
            if (handler != null) handler(this, e);
        }
        #endregion Events

        /// <summary>
        /// Catches everything, so the dispatcher call never throws. RunUnitTest reads _invokeExc
        /// after Invoke returns.
        /// </summary>
        private void InvokeMeth()
        {
            UnitTestGroopItem grItem = Parent as UnitTestGroopItem;
            try
            {
                UnitTestMethod.Invoke( grItem.TargetObj, null );
            }
            catch (Exception exc)
            {
                _invokeExc = exc;
            }
        }

        #region Method
        public void RunUnitTest()
        {
            // Resets the exception, so one left over from an earlier run cannot mark this run as
            // failed.
            _invokeExc = null;
           
            // The method-level attribute is checked first, and the reason comes from the first
            // attribute only.
            object[] ignoreAttrs = UnitTestMethod.GetCustomAttributes(typeof(CwIgnoreAttribute), true);
            if (ignoreAttrs.Length > 0)
            {
                InvokeUnitTestIgnored(new UnitTestIgnoredEventArgs((ignoreAttrs[0] as CwIgnoreAttribute).Reason));
                UnitTestStat = UnitTestStatusEnum.Ignored;
                OnImageChanged();
                return;
            }
           

            ignoreAttrs = (Parent as UnitTestGroopItem).TargetClass.GetCustomAttributes(typeof(CwIgnoreAttribute), true);
            if (ignoreAttrs.Length > 0)
            {
                InvokeUnitTestIgnored(new UnitTestIgnoredEventArgs((ignoreAttrs[0] as CwIgnoreAttribute).Reason));
                UnitTestStat = UnitTestStatusEnum.Ignored;
                OnImageChanged();
                return;
            }

            try
            {
                // The test flag and the current-test registration are set before the call, and the
                // finally block clears the flag on every path.
                ExceptionLogger.IsInTest = true;
                Assert.SetCurrentUnitTest(this);
                InvokeUnitTestStarted(EventArgs.Empty);
                if (DispatcherInvoke == false || Parent is UnitTestGroopItem == false ||
                    ((Parent as UnitTestGroopItem).GetDispatcher() == null ))
                {
                    // This is the direct path. MethodInfo.Invoke wraps an exception thrown by the
                    // test in a TargetInvocationException, which the catch below reports by its
                    // inner exception.
                    UnitTestMethod.Invoke((Parent as UnitTestGroopItem).TargetObj, null);
                }
                else
                {
                    UnitTestGroopItem grItem = Parent as UnitTestGroopItem;
                    grItem.GetDispatcher().Invoke(_methDeleg);
                    // On the dispatcher path, an exception from reflection is unwrapped and any
                    // other exception is reported as it is. The early return skips the
                    // OnImageChanged at the end, so it is called here, while the finally block
                    // still runs.
                    if (_invokeExc != null)
                    {
                        System.Reflection.TargetInvocationException targetExc = 
                            _invokeExc as System.Reflection.TargetInvocationException;
	                    if (targetExc != null)
	                    {
		                    InvokeUnitTestFailed( new UnitTestFailedEventArgs( this, targetExc.InnerException ) );
	                    }
                        else
                        {
                            InvokeUnitTestFailed(new UnitTestFailedEventArgs(this, _invokeExc));
                        }
                        UnitTestStat = UnitTestStatusEnum.Failed;
                        OnImageChanged();
                        return;
                    }
                }
                InvokeUnitTestSucceeded(EventArgs.Empty);
                UnitTestStat = UnitTestStatusEnum.Succeed;
            }
            catch (TargetInvocationException ex)
            {
                InvokeUnitTestFailed(new UnitTestFailedEventArgs(this, ex.InnerException));
                UnitTestStat = UnitTestStatusEnum.Failed;
            }
            catch( System.Threading.ThreadAbortException ) { }
            finally
            {
                // Updates the parent's state on every outcome, including ignored-free failures and
                // successes.
                if (Parent != null)
                    (Parent as UnitTestGroopItem).UpdateUnitTestState();
                ExceptionLogger.IsInTest = false;
            }
            OnImageChanged();
        }
        #endregion

        #region IUnitTestItem Members

        public override Enum Image
        {
            // Unknown status maps to the plain Images.Test.
            get
            {
                if (UnitTestStat == UnitTestStatusEnum.Succeed)
                    return Images.Test3;
                if (UnitTestStat == UnitTestStatusEnum.Failed )
                    return Images.TestFailed;
                if( UnitTestStat == UnitTestStatusEnum.Ignored )
                    return Images.TestIgnored;
                return Images.Test;
            }
        }

        public string TextMessage
        {
            get
            {
                // Uses each message's Message text and ends every line with a newline, including
                // the last, unlike TestMessage.
                StringBuilder str = new StringBuilder();
                foreach ( TestMessage msg in UnitTestMessages )
                {
                    str.AppendLine( msg.Message );
                }
                return str.ToString();
            }
        }

        #endregion
    }
}
