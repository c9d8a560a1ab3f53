using System.Globalization;
using System.Threading;

namespace Galmeria.Studio
{
    /// <summary>
    /// The Studio runs in Russian (texts, number and date formats), whatever the system culture.
    /// </summary>
    public static class CultureHelper
    {
        public static void SetRuCulture()
        {
            var culture = new CultureInfo("ru-RU");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }
}
