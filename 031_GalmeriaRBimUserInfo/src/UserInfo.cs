/*
 * Keeps a single email setting as JSON in UserInfo.json under the application's data folder. The
 * constructor fixes the file path once, and each load or save call then opens the file afresh. Any
 * read or write failure is swallowed, so callers get an empty UserInfo or no error at all.
 */
using Galmeria.RBim.RPlatform.Application;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Galmeria.RBim.UserInfo
{
    public sealed class UserInfo
    {
        public string Email { get; set; }
    }

    public sealed class UserInfoService : IUserInfoService
    {
        private readonly string _userInfoFilePath;

        public UserInfoService(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

            // Ensures the folder exists so the later CreateText has a directory to write into; it
            // does nothing if the folder is already there.
            Directory.CreateDirectory(applicationInformation.AppDataFolder);
            _userInfoFilePath = Path.Combine(applicationInformation.AppDataFolder, "UserInfo.json");
        }

        public UserInfo LoadUserInfo()
        {
            // A missing file means nothing has been saved yet, so an empty UserInfo with a null
            // Email is returned.
            if (!File.Exists(_userInfoFilePath))
            {
                return new UserInfo();
            }

            try
            {
                using (var file = File.OpenText(_userInfoFilePath))
                {
                    var serializer = new JsonSerializer();
                    return (UserInfo)serializer.Deserialize(file, typeof(UserInfo));
                }
            }
            catch
            {
                return new UserInfo();
            }
        }

        public void SaveUserInfo(UserInfo userInfo)
        {
            try
            {
                if (File.Exists(_userInfoFilePath))
                {
                    File.Delete(_userInfoFilePath);
                }

                // The using block flushes and closes the writer, so the JSON is complete on disk
                // when the method returns.
                using (var file = File.CreateText(_userInfoFilePath))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(file, userInfo);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
