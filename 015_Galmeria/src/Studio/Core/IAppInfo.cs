/*
 * Describes the running application through a read-only interface and a settable implementation,
 * with one shared instance in AppInfo.appInfo.
 */
namespace Galmeria.Studio.Core
{
    public interface IAppInfo
    {
        string Company { get; }
        string Name { get; }
        string Version { get; }
        string Description { get; }
        string SupportEmail { get; }
        string SupportInet { get; }
    }

    /// <summary>
    /// Every property is a plain get/set over its backing field with no checks, so each value stays
    /// null until assigned.
    /// </summary>
    public class AppInfo : IAppInfo
    {
        private string _company;
        private string _name;
        private string _version;
        private string _description;
        private string supportEmail;
        private string supportInet;

        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string SupportEmail
        {
            get { return supportEmail; }
            set { supportEmail = value; }
        }

        public string SupportInet
        {
            get { return supportInet; }
            set { supportInet = value; }
        }

        /// <summary>
        /// readonly fixes only the reference: the shared instance's properties can still be set,
        /// and each change is seen by every holder of it.
        /// </summary>
        public static readonly AppInfo appInfo = new AppInfo();

    }
}
