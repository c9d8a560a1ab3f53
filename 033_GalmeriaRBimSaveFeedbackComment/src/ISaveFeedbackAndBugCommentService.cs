/*
 * Declares storage for one feedback comment and for bug comments tied to exceptions, each read
 * back through a matching load method.
 */
using System;
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.SaveFeedbackComment
{
    public interface ISaveFeedbackAndBugCommentService : IRevitService
    {
        string LoadBugComment(Exception exception);

        void SaveBugComment(Exception exception, string comment);

        string LoadFeedbackComment();

        void SaveFeedbackComment(string comment);
    }
}
