/*
 * Contract for a service that loads and saves the user's UserInfo record.
 */
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.UserInfo
{
    public interface IUserInfoService : IRevitService
    {
        UserInfo LoadUserInfo();

        void SaveUserInfo(UserInfo userInfo);
    }
}
