/*
 * Holds the company name written as the vendor in each add-in manifest.
 */
namespace Prisarix.SetupCommon
{
    public sealed class CompanyInfo
    {
        public CompanyInfo(string companyName)
        {
            this.CompanyName = companyName;
        }

        public string CompanyName { get; }
    }
}
