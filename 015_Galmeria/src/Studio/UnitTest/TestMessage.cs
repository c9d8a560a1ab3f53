/*
 * Represents one result line of a unit test, with a severity that selects its icon and an optional
 * action invoked with a stored parameter.
 */
using System;
using Galmeria.Platform;

namespace Galmeria.Studio.UnitTest
{
    public class TestMessage
    {
        /// <summary>
        /// Type defaults to Ok, so a message built from text alone is shown as a success.
        /// </summary>
        public TestMessage(string message, TestMessageType messageType = TestMessageType.Ok)
        {
            Message = message;
            Type = messageType;
        }

        public string Message { get; set; }
        public string AdditionalInfo { get; set; }
        public TestMessageType Type { get; set; }
        public Action<object> Action { get; set; }
        public string ActionName { get; set; }

        public Images Image
        {
            get
            {
                switch (Type)
                {
                    case TestMessageType.None:
                        return Images.About;
                    case TestMessageType.Ok:
                        return Images.Good;
                    case TestMessageType.Error:
                        return Images.fault;
                    default:
                        // Any TestMessageType value other than the three handled here makes the
                        // getter throw.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public bool HasAction
        {
            get { return Action != null; }
        }

        public object ActionParameter { get; set; }

        /// <summary>
        /// Requires HasAction to be true; Action is invoked directly with ActionParameter, which is
        /// null when never set.
        /// </summary>
        public void DoAction()
        {
            Action(ActionParameter);
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
