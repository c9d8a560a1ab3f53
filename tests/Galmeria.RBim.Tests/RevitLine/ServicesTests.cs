/*
 * Checks two file-backed services. UserInfoService keeps the user's record in UserInfo.json under
 * the AppDataFolder supplied by IApplicationInformation. SaveFeedbackAndBugCommentService keeps a
 * feedback draft and bug comments keyed by where an exception was thrown. Each
 * ApplicationInformation instance gets its own temporary folder named with a new Guid, so tests do
 * not read each other's user files.
 */
using System;
using System.IO;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.SaveFeedbackComment;
using Galmeria.RBim.UserInfo;

namespace Galmeria.RBim.Tests.RevitLine
{
    public class ServicesTests
    {
        private sealed class ApplicationInformation : IApplicationInformation
        {
            public string ProductName => "Galmeria";
            public string Version => "1.0";
            public string RevitVersion => "2020";
            public string ProductId => "test";
            public string FamilyDirectory => null;
            public string ProgramDataFolder => null;
            /// <summary>
            /// Computed once per instance, so every service built from the same instance uses the
            /// same folder.
            /// </summary>
            public string AppDataFolder { get; } = Path.Combine(Path.GetTempPath(), "galmeria-rbim-" + Guid.NewGuid());
            public string SharedParametersFile => null;
            public string Environment => null;
            public string XmlTablesDirectory => null;
            public string FamilyTemplatesDirectory => null;
        }

        [Fact]
        public void UserEmailIsSavedToTheAppDataFileAndReadBack()
        {
            var information = new ApplicationInformation();
            // The saving and the loading service are separate instances, so the email must have
            // come from the file.
            new UserInfoService(information).SaveUserInfo(new UserInfo.UserInfo { Email = "user@example.com" });

            Assert.Equal("user@example.com", new UserInfoService(information).LoadUserInfo().Email);
            Assert.True(File.Exists(Path.Combine(information.AppDataFolder, "UserInfo.json")));
        }

        [Fact]
        public void AnUnreadableUserInfoFileGivesAnEmptyRecord()
        {
            var information = new ApplicationInformation();
            var service = new UserInfoService(information);
            File.WriteAllText(Path.Combine(information.AppDataFolder, "UserInfo.json"), "{ not json");

            // Broken JSON does not throw; LoadUserInfo gives a record whose email is null.
            Assert.Null(service.LoadUserInfo().Email);
        }

        [Fact]
        public void FeedbackDraftIsSavedAndReadBack()
        {
            var service = new SaveFeedbackAndBugCommentService();
            Assert.Null(service.LoadFeedbackComment());

            service.SaveFeedbackComment("draft");

            Assert.Equal("draft", service.LoadFeedbackComment());
        }

        [Fact]
        public void BugCommentsAreKeptPerStackTrace()
        {
            var service = new SaveFeedbackAndBugCommentService();
            // first and second are thrown from the same line in Catch, with different messages, so
            // they share a stack trace. elsewhere is thrown from another method.
            var first = Catch("first");
            var second = Catch("second");
            var elsewhere = CatchElsewhere();

            service.SaveBugComment(first, "one");
            service.SaveBugComment(second, "two");

            // The second save replaced the first because comments are keyed by stack trace, not by
            // message. An exception thrown elsewhere has no comment.
            Assert.Equal("two", service.LoadBugComment(first));
            Assert.Null(service.LoadBugComment(elsewhere));
        }

        private static Exception Catch(string message)
        {
            try
            {
                throw new InvalidOperationException(message);
            }
            catch (Exception exception)
            {
                return exception;
            }
        }

        private static Exception CatchElsewhere()
        {
            try
            {
                throw new InvalidOperationException();
            }
            catch (Exception exception)
            {
                return exception;
            }
        }
    }
}
