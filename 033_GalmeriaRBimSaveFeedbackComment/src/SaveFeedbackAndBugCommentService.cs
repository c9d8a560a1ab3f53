/*
 * Keeps all comments in memory: one feedback comment replaced on each save, and bug comments keyed
 * by the exception's stack trace text, so exceptions with identical traces share one comment.
 */
using System;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Application;
using Guard;

namespace Galmeria.RBim.SaveFeedbackComment
{
    public sealed class SaveFeedbackAndBugCommentService : ISaveFeedbackAndBugCommentService
    {
        private readonly Dictionary<string, string> _bugComments = new Dictionary<string, string>();
        private string _feedbackComment;

        public string LoadFeedbackComment() => _feedbackComment;

        public void SaveFeedbackComment(string comment)
        {
            _feedbackComment = comment;
        }

        public string LoadBugComment(Exception exception)
        {
            Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));

            // An unknown key leaves comment null, so an exception without a saved comment loads
            // null.
            _bugComments.TryGetValue(exception.StackTrace, out string comment);
            return comment;
        }

        public void SaveBugComment(Exception exception, string comment)
        {
            Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));

            string key = exception.StackTrace;
            // Overwriting avoids Add throwing on a duplicate key, so the latest save wins.
            if (_bugComments.ContainsKey(key))
            {
                _bugComments[key] = comment;
                return;
            }

            _bugComments.Add(key, comment);
        }
    }
}
